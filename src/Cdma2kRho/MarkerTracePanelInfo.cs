/*
 * Builds a soft-key panel of four mutually exclusive keys that choose the trace a marker sits on:
 * Polar, EVM, Mag Error and Phase Error. The constructor creates and configures the keys and
 * groups them into one one-of-N list. It then binds that list to the element of the
 * "MarkerTraceEnum" parameter array that belongs to the currently selected marker. While the panel
 * is active it listens to "SelectedMarker" and rebinds on each change, so the key shown as chosen
 * follows whichever marker is now selected.
 */
namespace Agilent.SA.Measurements.Cdma2kRho
{
    using System;
    using Keysight.SA.Data;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Types;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;

    // The panel to select the trace the selected marker is placed on
    internal class MarkerTracePanelInfo : SoftPanelInfo
    {
        #region member data
        /// <summary>
        /// The four keys are the only members of the one-of-N list built in InitializePanel and
        /// share one help context.
        /// </summary>
        IOneOfNSelectionSoftKeyInfo m_PolarButton;
        IOneOfNSelectionSoftKeyInfo m_EvmButton;
        IOneOfNSelectionSoftKeyInfo m_MagErrorButton;
        IOneOfNSelectionSoftKeyInfo m_PhaseErrorButton;
        #endregion

        #region Construction

        #region MarkerTracePanelInfo()

        /// <summary>
        /// MarkerTracePanelInfo constructor
        /// </summary>
        public MarkerTracePanelInfo(IDataDictionary dic)
            : base(dic)
        {
            // InitializePanel must run first because BindParameter reads
            // OneOfNInfoListCollection[0], which only exists after InitializePanel adds the list.
            InitializePanel();
            BindParameter();
        }
        #endregion
        #endregion
        #region virtual protected methods

        /// <summary>
        /// Method that connects events.  This method will be called 
        /// automatically by the base class on ActivePanel Notify
        /// when the Panel is being activated
        /// </summary>
        override protected void ConnectEvents()
        {
            base.ConnectEvents();
            //need to connect and disconnect event when add or remove panel happen
            IIntParameter selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            // Subscribed on activation and removed again in DisconnectEvents, so rebinding only
            // happens while the panel is active; each connect needs a matching disconnect or the
            // same handler would be attached more than once.
            selectedMarker.AfterValueChanged += selectedMarker_ValueChanged;
        }

        /// <summary>
        /// Method that disconnects events.  This method will be called
        /// automatically by the base class on Notify when the
        /// panel is closing.
        /// </summary>
        override protected void DisconnectEvents()
        {
            base.DisconnectEvents();
            IIntParameter selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            // Removes the same method-group handler that ConnectEvents attached.
            selectedMarker.AfterValueChanged -= selectedMarker_ValueChanged;
        }
        #endregion 

        #region private methods
        private void selectedMarker_ValueChanged(object sender, EventArgs e)
        {
            // A new marker selection needs a rebind rather than a refresh, because each marker has
            // its own element in the parameter array.
            BindParameter();
        }

        private void BindParameter()
        {
            IIntParameter selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            OneOfNInfoList oneOfNsequence = OneOfNInfoListCollection[0];
            // Marker numbers start at 1 while the array starts at 0, so marker 1 uses element 0
            // and marker 4 uses element 3.
            oneOfNsequence.BindParameter = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum")[selectedMarker.Value - 1];
        }
        #region InitializePanel

        /// <summary>
        /// Helper function that initializes the panel
        /// </summary>
        private void InitializePanel()
        {
            _morePageAuto = false;
            //create the soft key elements
            m_PolarButton = SoftKeyInfoFactory.CreateInstance(m_PolarButton);
            m_EvmButton = SoftKeyInfoFactory.CreateInstance(m_EvmButton);
            m_MagErrorButton = SoftKeyInfoFactory.CreateInstance(m_MagErrorButton);
            m_PhaseErrorButton = SoftKeyInfoFactory.CreateInstance(m_PhaseErrorButton);

            // One help context is shared by the panel and all four keys.
            int helpContext = 26400;
            
            //_polarButton
            m_PolarButton.BranchContext = SoftPanelInfo.ReturnToPrevious;
            // ButtonData carries the MarkerTrace value this key stands for within the one-of-N
            // group.
            m_PolarButton.ButtonData = MarkerTrace.Polar;
            // Polar is the only key given the Alternate style; the other three use Normal.
            m_PolarButton.ButtonStyle = ImmediateActionStyle.Alternate;
            m_PolarButton.HelpContext = helpContext;
            m_PolarButton.LabelText1 = "I/Q Measured";
            m_PolarButton.LabelText2 = "Polar";
            m_PolarButton.Name = "_polarButton";

            //_EvmButton
            m_EvmButton.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_EvmButton.ButtonData = MarkerTrace.EVM;
            m_EvmButton.ButtonStyle = ImmediateActionStyle.Normal;
            m_EvmButton.HelpContext = helpContext;
            m_EvmButton.LabelText1 = "EVM";
            m_EvmButton.Name = "_EvmButton";

            //_MagErrorButton
            m_MagErrorButton.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_MagErrorButton.ButtonData = MarkerTrace.MagError;
            m_MagErrorButton.ButtonStyle = ImmediateActionStyle.Normal;
            m_MagErrorButton.HelpContext = helpContext;
            m_MagErrorButton.LabelText1 = "Mag Error";
            m_MagErrorButton.Name = "_MagErrorButton";

            //_PhaseErrorButton
            m_PhaseErrorButton.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_PhaseErrorButton.ButtonData = MarkerTrace.PhaseError;
            m_PhaseErrorButton.ButtonStyle = ImmediateActionStyle.Normal;
            m_PhaseErrorButton.HelpContext = helpContext;
            m_PhaseErrorButton.LabelText1 = "Phase Error";
            m_PhaseErrorButton.Name = "_PhaseErrorButton";
            
            //add the elements
            this.Add(m_PolarButton);
            // Keys are added in the same order they are listed in the one-of-N list built below.
            this.Add(m_EvmButton);
            this.Add(m_MagErrorButton);
            this.Add(m_PhaseErrorButton);
 
            //title
            this.Title = "Marker Trace";
            // The panel name reuses the title, so both are "Marker Trace".
            this.Name = this.Title;

            //helpcontext
            this.HelpContext = helpContext;

            //binding
            OneOfNInfoList oneOfNsequence = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_PolarButton, m_EvmButton, m_MagErrorButton, m_PhaseErrorButton });
            // This is the only list added, so it becomes index 0, the entry BindParameter rebinds.
            OneOfNInfoListCollection.Add(oneOfNsequence); 
        }

        #endregion
        #endregion
    }
}
