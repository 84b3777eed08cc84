/*
 * Presents a one-of-N menu that sets the MAC position parameter to full slot, first half or second
 * half. The constructor fetches the parameter and builds three selection keys, each carrying its
 * matching enum value in ButtonData. It then groups the keys in a OneOfNInfoList bound to the same
 * dictionary entry. Each key's click handler writes its value to the parameter and then calls
 * Previous().
 */
using System;
using System.Text;
using System.Resources;
using System.Reflection;

using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.GpsaTypes;
using Agilent.SA.InstInterfaces;

using Agilent.SA.Data.Attributes;



namespace Agilent.SA.Measurements.RhoCdma1xev
{
    public class RhoCdma1xev_Meas_MeasSetup_MeasSetup_MACPosition_PanelInfo : SoftPanelInfo
    {
        protected IOneOfNSelectionSoftKeyInfo m_FirstHalf;
        
        protected IOneOfNSelectionSoftKeyInfo m_SecondHalf;
       
        protected IOneOfNSelectionSoftKeyInfo m_FullSlot;

        private System.Resources.ResourceManager _res;

        /// <summary>
        /// Target of the three click handlers. It is fetched in the constructor before any key is
        /// wired, so it is already set whenever a handler can run.
        /// </summary>
        private IEnumParameter m_MACPosValue;

        public RhoCdma1xev_Meas_MeasSetup_MeasSetup_MACPosition_PanelInfo(IDataDictionary dict)
            : base(dict)
        {
            _res = new System.Resources.ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());

            m_MACPosValue = _dataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_MacPosition");

            Name = _res.GetString("MacPosition");
            Title = _res.GetString("MacPosition");
            HelpContext = 28312;

            // The full-slot key is created and added first and takes Position 0, ahead of the two
            // half-slot keys.
            m_FullSlot = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_FullSlot);
            m_FullSlot.SetMultilineLabels(_res.GetString("FullSlot"));
            m_FullSlot.ButtonData = Enum_RhoCdma1xev_Meas_MacPosition.FullSlot;
            m_FullSlot.Click += new EventHandler(FullSlot_Clicked);
            m_FullSlot.Position = 0;
            m_FullSlot.HelpContext = 28312;
            Add(m_FullSlot);

            m_FirstHalf = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_FirstHalf);
            m_FirstHalf.SetMultilineLabels(_res.GetString("HalfSlot1"));
            m_FirstHalf.ButtonData = Enum_RhoCdma1xev_Meas_MacPosition.FirstHalf;
            m_FirstHalf.Click += new EventHandler(FirstHalf_Clicked);
            m_FirstHalf.Position = 1;
            m_FirstHalf.HelpContext = 28312;
            Add(m_FirstHalf);

            m_SecondHalf = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_SecondHalf);
            m_SecondHalf.SetMultilineLabels(_res.GetString("HalfSlot2"));
            m_SecondHalf.ButtonData = Enum_RhoCdma1xev_Meas_MacPosition.SecondHalf;
            m_SecondHalf.Click += new EventHandler(SecondHalf_Clicked);
            m_SecondHalf.Position = 2;
            m_SecondHalf.HelpContext = 28312;
            Add(m_SecondHalf);

            OneOfNInfoList oneOfNinfolist = new OneOfNInfoList();
            oneOfNinfolist.Add(m_FullSlot);
            oneOfNinfolist.Add(m_FirstHalf);
            oneOfNinfolist.Add(m_SecondHalf);
            // Bound through an as-cast, so an entry that is not an IParameter leaves BindParameter
            // null.
            oneOfNinfolist.BindParameter = dict["RhoCdma1xev_Meas_MacPosition"] as IParameter;
            this.OneOfNInfoListCollection.Add(oneOfNinfolist);
        }

        private void FullSlot_Clicked(Object sender, EventArgs e)
        {
            // The value is stored before Previous() is called, so the parameter already holds the
            // selection at that point.
            m_MACPosValue.Value = Enum_RhoCdma1xev_Meas_MacPosition.FullSlot;
            Previous();
        }

        private void SecondHalf_Clicked(Object sender, EventArgs e)
        {
            m_MACPosValue.Value = Enum_RhoCdma1xev_Meas_MacPosition.SecondHalf;
            Previous();
        }
        private void FirstHalf_Clicked(Object sender, EventArgs e)
        {
            m_MACPosValue.Value = Enum_RhoCdma1xev_Meas_MacPosition.FirstHalf;
            Previous();
        }
    }
}
