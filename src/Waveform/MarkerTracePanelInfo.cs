using System;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa;

namespace Agilent.SA.Measurements.Waveform
{
    /// <summary>
    /// this class manages all the initialization for the marker trace panel, which allows user to display the marker info of the waveform trace
    /// </summary>
    /// <remarks>
    /// three radio buttons: real, imaginary, RF Envelope is available.
    /// </remarks>
    class MarkerTracePanelInfo : SoftPanelInfo
    {
        #region member private Fields
        protected OneOfNInfoList m_selections;
        protected IOneOfNSelectionSoftKeyInfo _RfEnvelope;
        protected IOneOfNSelectionSoftKeyInfo _RealI;
        protected IOneOfNSelectionSoftKeyInfo _ImaginaryQ;
        protected IIntParameter m_selectedMarker;
        protected IEnumParameterArray m_markerTraceArray;
      
        #endregion
        /// <summary>
        /// the constructor used to initialize the panel with data dictionary as parameter
        /// </summary>
        /// <param name="data">the data dictionary</param>
        public MarkerTracePanelInfo(IDataDictionary data)
            : this(data, new object[] { })
        {

        }

        /// <summary>
        /// the constructor used to initialize the panel with specified data dictionary and help ID.
        /// </summary>
        /// <param name="data">the data dictionary</param>
        /// <param name="args">the help ID array</param>
        public MarkerTracePanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            base.Name = "MarkerTrace";
            base.Title = SoftpanelResources.MarkerTraceTitle;
            base.HelpContext = 9539;
            m_markerTraceArray = data.SafeGet<IEnumParameterArray>("WAV_MarkerTrace");
            m_selectedMarker = data.SafeGet<IIntParameter>("WAV_SelectedMarker");
            CreateKeys(args);
            AddKeys(args);
        }
        #region protected
        /// <summary>
        /// create every soft keys as SoftKeyInfo and perform basic initialization
        /// </summary>
        /// <param name="args">the help ID</param>
        protected virtual void CreateKeys(object[] args)
        {
            // The fields are still null here, so the list starts empty; the keys are appended
            // below with Add after they are created.
            m_selections = new OneOfNInfoList(this._RfEnvelope, this._RealI, this._ImaginaryQ);
            // Binds the list to the selected marker's trace parameter before any key exists, so
            // the selection is set up from the start.
            RebindSelectedTrace(this, EventArgs.Empty);
            //create soft keys
            _RfEnvelope = SoftKeyInfoFactory.CreateInstance(_RfEnvelope);
            // Position sets the key slot on the panel: 0, 1 and 2 from top.
            _RfEnvelope.Position = 0;
            _RfEnvelope.HelpContext = 9539;
            _RfEnvelope.ButtonStyle = ImmediateActionStyle.DiscreteWord;
            _RfEnvelope.SetMultilineLabels(SoftpanelResources.RfEnvelope);
            // ButtonData is the MarkerTraceType written to the selected marker's trace parameter
            // when this key is chosen.
            _RfEnvelope.ButtonData = MarkerTraceType.Normal;
            _RfEnvelope.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_selections.Add(_RfEnvelope);

            _RealI = SoftKeyInfoFactory.CreateInstance(_RealI);
            _RealI.Position = 1;
            _RealI.HelpContext = 9539;
            _RealI.ButtonStyle = ImmediateActionStyle.DiscreteWord;
            _RealI.SetMultilineLabels(SoftpanelResources.RealI);
            _RealI.ButtonData = MarkerTraceType.RealI;
            _RealI.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_selections.Add(_RealI);

            _ImaginaryQ = SoftKeyInfoFactory.CreateInstance(_ImaginaryQ);
            _ImaginaryQ.Position = 2;
            _ImaginaryQ.HelpContext = 9539;
            _ImaginaryQ.ButtonStyle = ImmediateActionStyle.DiscreteWord;
            _ImaginaryQ.SetMultilineLabels(SoftpanelResources.ImaginaryQ);
            _ImaginaryQ.ButtonData = MarkerTraceType.ImaginaryQ;
            _ImaginaryQ.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_selections.Add(_ImaginaryQ);
        }

        /// <summary>
        /// add soft keys to the list in the panel.
        /// </summary>
        /// <param name="args">helpID arrays.</param>
        protected virtual void AddKeys(object[] args)
        {
            //add the key's collection to panel
            OneOfNInfoListCollection.Add(m_selections);
            if (_RfEnvelope != null)
            {
                Add(_RfEnvelope);
            }

            if (_RealI != null)
            {
                Add(_RealI);
            }

            if (_ImaginaryQ != null)
            {
                Add(_ImaginaryQ);
            }
        }

		/// <summary>
		/// This method is called when children are added to this class, child class should override it when it has items on its panel
		/// </summary>
		protected override void ConnectEvents()
		{
            base.ConnectEvents();
            // Rebinds when another marker is selected, so the keys follow that marker's trace.
            m_selectedMarker.AfterValueChanged += new EventHandler(RebindSelectedTrace);
            // Each marker's trace parameter is watched too, so a change from elsewhere rebinds and
            // refreshes the shown selection.
            foreach (IEnumParameter ip in m_markerTraceArray)
            {
                ip.AfterValueChanged += new EventHandler(RebindSelectedTrace);
            }
        }

		/// <summary>
		/// This method is called when children are removed to this class,
		/// child class should override it when it has items on its panel
		/// </summary>
		protected override void DisconnectEvents()
		{
            base.DisconnectEvents();
            // Must remove exactly the handlers added in ConnectEvents, or the panel keeps reacting
            // after it is removed.
            m_selectedMarker.AfterValueChanged -= new EventHandler(RebindSelectedTrace);
            foreach (IEnumParameter ip in m_markerTraceArray)
            {
                ip.AfterValueChanged -= new EventHandler(RebindSelectedTrace);
            }
        }

        /// <summary>
        /// when the selected marker changed, the binding parameter for the soft key trace will changed consequently.
        /// This method is to fulfill the requirement.
        /// </summary>
        private void RebindSelectedTrace(object sender, EventArgs e)
        {
            // WAV_SelectedMarker is 1-based; marker 3 binds to index 2 of WAV_MarkerTrace.
            m_selections.BindParameter = m_markerTraceArray[m_selectedMarker.Value - 1];
        }

        #endregion
    }
}
