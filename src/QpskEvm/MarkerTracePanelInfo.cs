/*
 * Builds the softkey panel that picks which trace the selected marker reads for QPSK EVM: four
 * keys, one per MarkerTrace value, placed in one mutually exclusive group. The constructor first
 * builds the keys and the group, then binds that group to the MarkerTraceEnum array element for
 * the marker named by SelectedMarker. ConnectEvents and DisconnectEvents hook and unhook
 * SelectedMarker changes, and each change repeats the binding so that the keys always show the
 * trace of the current marker.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.QpskEvm
{
    /// <summary>
    /// Creates softkey panel to set Marker Trace for QPSK_EVM measurements
    /// </summary>
    class MarkerTracePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Each field holds one key of the group; its ButtonData carries the MarkerTrace value that
        /// the key stands for.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_PolarButton;
        private IOneOfNSelectionSoftKeyInfo m_EvmButton;
        private IOneOfNSelectionSoftKeyInfo m_MagErrorButton;
        private IOneOfNSelectionSoftKeyInfo m_PhaseErrorButton;

        #region MarkerTracePanelInfo
        /// <summary>
        /// Constructor for MarkerTracePanelInfo.
        /// </summary>
        public MarkerTracePanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic)
            : base(dic)
        {
            // This order is required: BindParameter reads OneOfNInfoListCollection[0], and only
            // InitializePanel adds that list, so binding first would find no group to bind.
            InitializePanel();
            BindParameter();
        }
        #endregion

        #region HelperMethods
        /// <summary>
        /// Connect event.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            IIntParameter SelectedMarkerParameter = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            // Without this subscription the keys would stay bound to whichever marker was selected
            // when the panel was built.
            SelectedMarkerParameter.AfterValueChanged += selectedMarker_ValueChanged;
        }

        /// <summary>
        /// Disconnect event.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IIntParameter SelectedMarkerParameter = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            // This removes the same handler from the same parameter that ConnectEvents used, so a
            // disconnected panel no longer rebinds.
            SelectedMarkerParameter.AfterValueChanged -= selectedMarker_ValueChanged;
        }

        /// <summary>
        /// Event handler for the selected marker.
        /// </summary>
        /// <param name="sender">Sender indicates which data object was changed.</param>
        /// <param name="e">Event arguments.</param>
        private void selectedMarker_ValueChanged(object sender, EventArgs e)
        {
            // Rebinds the whole group, so the key that shows as selected follows the trace stored
            // for the newly selected marker.
            BindParameter();
        }

        private void BindParameter()
        {
            IIntParameter SelectedMarkerParameter = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            // Index 0 is the one list that InitializePanel adds, and it holds all four trace keys.
            OneOfNInfoList traceList = (OneOfNInfoList)OneOfNInfoListCollection[0];
            IEnumParameterArray MarkerTraceArray = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            // SelectedMarker is treated as 1-based while the array is 0-based, so marker 1 binds
            // element 0 and marker 4 binds element 3.
            traceList.BindParameter = MarkerTraceArray[SelectedMarkerParameter.Value - 1];
        }

        #endregion

        #region Panel Initialization
        /// <summary>
        /// Initialize panel
        /// </summary>
        private void InitializePanel()
        {
            _morePageAuto = false;

            // Create Softkeys
            m_PolarButton = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_PolarButton);
            m_EvmButton = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_EvmButton);
            m_MagErrorButton = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_MagErrorButton);
            m_PhaseErrorButton = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_PhaseErrorButton);

            // The panel and all four keys share this one help topic.
            int helpTopicID = 17551;
            // Set the parameters.
            m_PolarButton.BranchContext = SoftPanelInfo.ReturnToPrevious;
            // Polar, time-domain EVM, magnitude error and phase error each get one key, and the
            // four keys use the same branch, style and help settings.
            m_PolarButton.ButtonData = MarkerTrace.Polar;
            m_PolarButton.ButtonStyle = ImmediateActionStyle.State;
            m_PolarButton.HelpContext = helpTopicID;
            m_PolarButton.LabelText1 = "I/Q Polar";
            m_PolarButton.Name = "_polarButton";

            m_EvmButton.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_EvmButton.ButtonData = MarkerTrace.TimerDomainEvm;
            m_EvmButton.ButtonStyle = ImmediateActionStyle.State;
            m_EvmButton.HelpContext = helpTopicID;
            m_EvmButton.LabelText1 = "EVM";
            m_EvmButton.Name = "_EvmButton";

            m_MagErrorButton.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_MagErrorButton.ButtonData = MarkerTrace.MagError;
            m_MagErrorButton.ButtonStyle = ImmediateActionStyle.State;
            m_MagErrorButton.HelpContext = helpTopicID;
            m_MagErrorButton.LabelText1 = "Mag Error";
            m_MagErrorButton.Name = "_MagErrorButton";

            m_PhaseErrorButton.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_PhaseErrorButton.ButtonData = MarkerTrace.PhaseError;
            m_PhaseErrorButton.ButtonStyle = ImmediateActionStyle.State;
            m_PhaseErrorButton.HelpContext = helpTopicID;
            m_PhaseErrorButton.LabelText1 = "Phase Error";
            m_PhaseErrorButton.Name = "_PhaseErrorButton";

            // Add softkey to the panel
            Add(m_PolarButton);
            Add(m_EvmButton);
            Add(m_MagErrorButton);
            Add(m_PhaseErrorButton);

            // Set panel properties
            Title = "Marker Trace";
            // The panel name is the same text as its title.
            Name = Title;
            HelpContext = helpTopicID;

            // Set as a mutual exclusive group
            OneOfNInfoList traceList = new OneOfNInfoList(new IOneOfNSelectionInfo[]{
                        m_PolarButton,
                        m_EvmButton,
                        m_MagErrorButton,
                        m_PhaseErrorButton});
            // Grouping the four keys makes their selection exclusive, and the group holds them in
            // the same order as they were added to the panel.
            OneOfNInfoListCollection.Add(traceList);
        }
        #endregion
    }
}
