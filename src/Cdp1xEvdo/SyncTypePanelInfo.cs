/*
 * Builds a two-key one-of-N panel that sets the SyncType enum parameter to either RLSyncType.Polit
 * or RLSyncType.MAC. Both keys are grouped in a OneOfNInfoList bound to that same SyncType
 * parameter. Each click handler writes its value to the parameter and then calls Previous. The
 * panel's name and title come from the SyncType resource string.
 */
namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    using System;
    using System.Resources;
    using System.Reflection;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.InstConfDisplay;
    using Agilent.SA.Instrument;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Meas;
    using Agilent.SA.Meas.Shared;
    using Agilent.SA.MeasFramework;
    using Agilent.SA.MeasPresentation;
    using System.Data;
    using Agilent.SA.Types;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Keysight.SA.Data;

    public class SyncTypePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Both keys share help context 28455; their ButtonData holds the enum value each one
        /// stands for.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_Polit;
        protected IOneOfNSelectionSoftKeyInfo m_AuxPilot;

        /// <summary>
        /// Same SyncType parameter that the OneOfNInfoList binds below; the click handlers write
        /// through this reference.
        /// </summary>
        private IEnumParameter m_ChanTypeValue;
        ResourceManager _res;

        #region SyncTypePanelInfo Constructor
        public SyncTypePanelInfo(IDataDictionary dict)
            : base(dict)
        {
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",
                                Assembly.GetExecutingAssembly());
            m_ChanTypeValue = _dataDictionary.SafeGet<IEnumParameter>("SyncType");
            this.Name = _res.GetString("SyncType");
            this.Title = _res.GetString("SyncType");

            this.HelpContext = -1;

            m_Polit = SoftKeyInfoFactory.CreateInstance(m_Polit);
            m_Polit.SetMultilineLabels(_res.GetString("PilotChan"));
            m_Polit.SetMultilineSupplemental(_res.GetString("W160ISupp"));
            m_Polit.ButtonData = RLSyncType.Polit;
            m_Polit.Click += new EventHandler(Polit_Clicked);
            m_Polit.HelpContext = 28455;
            m_Polit.Position = 0;
            this.Add(m_Polit);

            m_AuxPilot = SoftKeyInfoFactory.CreateInstance(m_AuxPilot);
            m_AuxPilot.SetMultilineLabels(_res.GetString("AuxPilotChan2"));
            m_AuxPilot.SetMultilineSupplemental(_res.GetString("W3228ISupp"));
            m_AuxPilot.ButtonData = RLSyncType.MAC;
            m_AuxPilot.Click += new EventHandler(MAC_Clicked);
            m_AuxPilot.HelpContext = 28455;
            m_AuxPilot.Position = 1;
            this.Add(m_AuxPilot);

            // Binds the group to SyncType, fetched again from dict as a plain IParameter, and
            // registers it in OneOfNInfoListCollection alongside the two keys already added.
            OneOfNInfoList OneOfNInfoList = new OneOfNInfoList();
            OneOfNInfoList.Add(m_Polit);
            OneOfNInfoList.Add(m_AuxPilot);
            OneOfNInfoList.BindParameter = dict.SafeGet<IParameter>("SyncType");
            this.OneOfNInfoListCollection.Add(OneOfNInfoList);
        }
        #endregion // SyncTypePanelInfo Constructor
        /// <summary>
        /// Writes MAC before calling Previous, so the new value is stored before Previous runs;
        /// Polit_Clicked follows the same order.
        /// </summary>
        private void MAC_Clicked(object sender, EventArgs e)
        {
            m_ChanTypeValue.Value = RLSyncType.MAC;
            this.Previous();
        }
        private void Polit_Clicked(object sender, EventArgs e)
        {
            m_ChanTypeValue.Value = RLSyncType.Polit;
            this.Previous();
        }
    }
}
