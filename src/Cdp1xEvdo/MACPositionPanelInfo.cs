/*
 * Builds a soft key panel of three mutually exclusive keys that select the MAC position: first
 * half slot, second half slot or full slot. Each key's click handler writes the matching
 * MacPosition value into the "MacPosition" enum parameter and then calls Previous. The same three
 * keys are grouped into a one-of-N list bound to that parameter. All labels, the panel name and
 * the title come from the Cdma1xev_PanelInfo resources.
 */
using System;
using System.Resources;
using Agilent.SA.App.CDMA;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// Soft key panel for selecting the MAC slot position.
    /// </summary>
    public class MACPositionPanelInfo : SoftPanelInfo
    {
        #region Constructor

        public MACPositionPanelInfo(IDataDictionary dict)
            : base(dict)
        {
            _res = new ResourceManager(
                "Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",
                System.Reflection.Assembly.GetExecutingAssembly());
            // The parameter is fetched once here and reused by all three click handlers.
            m_MACPosValue = _dataDictionary.SafeGet<IEnumParameter>("MacPosition");

            #region Create panel
            // Create the first half slot key and assign it to the panel
            m_FirstHalf    = SoftKeyInfoFactory.CreateInstance(m_FirstHalf);
            m_FirstHalf.SetMultilineLabels(_res.GetString("FirstHalfSlot"));
            // ButtonData holds the MacPosition each key stands for. These are the same values the
            // click handlers write, so the one-of-N group and the handlers agree.
            m_FirstHalf.ButtonData  = MacPosition.FirstHalfSlot;
            m_FirstHalf.Click   = new EventHandler(this.FirstHalf_Clicked);
            m_FirstHalf.Position  = 0;
            m_FirstHalf.HelpContext = 28158;
            Add(m_FirstHalf);

            // Create the second half slot key and assign it to the panel
            m_SecondHalf   = SoftKeyInfoFactory.CreateInstance(m_SecondHalf);
            m_SecondHalf.SetMultilineLabels(_res.GetString("SecondHalfSlot"));
            m_SecondHalf.ButtonData = MacPosition.SecondHalf;
            m_SecondHalf.Click  = new EventHandler(this.SecondHalf_Clicked);
            m_SecondHalf.Position = 1;
            m_SecondHalf.HelpContext = 28158;
            Add(m_SecondHalf);

            // Create the full slot key and assign it to the panel
            m_FullSlot     = SoftKeyInfoFactory.CreateInstance(m_FullSlot);
            m_FullSlot.SetMultilineLabels(_res.GetString("FullSlot"));
            m_FullSlot.ButtonData   = MacPosition.FullSlot;
            m_FullSlot.Click    = new EventHandler(this.FullSlot_Clicked);
            m_FullSlot.Position   = 2;
            m_FullSlot.HelpContext = 28158;
            Add(m_FullSlot);


            // Create OneOfN Keys
            OneOfNInfoList oneOfNInfoListFullSlot = new OneOfNInfoList();
            oneOfNInfoListFullSlot.Add(m_FirstHalf);
            oneOfNInfoListFullSlot.Add(m_SecondHalf);
            oneOfNInfoListFullSlot.Add(m_FullSlot);
            oneOfNInfoListFullSlot.BindParameter = dict.SafeGet<IParameter>("MacPosition");
            this.OneOfNInfoListCollection.Add(oneOfNInfoListFullSlot);
			#endregion

			HelpContext = 28158;
			Name = _res.GetString("MacPosition");
			// The panel's Name and Title use the same resource string.
			Title = _res.GetString("MacPosition");
            HelpContext = -1;
        }

        #endregion Constructor

        #region Eventhandlers of the ControlShapedSoftKeys

        /// <summary>
        /// Each handler assigns its slot value before calling Previous, so the parameter is already
        /// set when Previous runs.
        /// </summary>
        private void FullSlot_Clicked(object sender, EventArgs e)
        {
            m_MACPosValue.Value = MacPosition.FullSlot;
            Previous();
        }

        private void SecondHalf_Clicked(object sender, EventArgs e)
        {
            m_MACPosValue.Value = MacPosition.SecondHalf;
            Previous();
        }

        private void FirstHalf_Clicked(object sender, EventArgs e)
        {
            m_MACPosValue.Value = MacPosition.FirstHalfSlot;
            Previous();
        }
        #endregion Event Handlers of the ControlShapedSoftKeys

        #region members

        /// <summary>
        /// These keys are protected, which makes them reachable from derived panels; the parameter
        /// and resource manager stay private.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_FirstHalf;
        protected IOneOfNSelectionSoftKeyInfo m_SecondHalf;
        protected IOneOfNSelectionSoftKeyInfo m_FullSlot;
        private IEnumParameter m_MACPosValue;
        private ResourceManager _res;
        #endregion members
    }

}
