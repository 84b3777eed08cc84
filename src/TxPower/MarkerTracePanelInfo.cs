/*
 * Builds the TxPower marker-trace soft panel, where three one-of-N keys choose whether the
 * selected marker uses the average, max hold or min hold trace. The selection list is bound to the
 * element of the "MarkerTraceEnum" parameter array that belongs to the selected marker, and it is
 * rebound whenever "SelectedMarker" changes. The max hold and min hold keys are enabled only while
 * their matching hold-state boolean is true. The ActiveContext delegate calls all three handlers
 * together, so one call resyncs the binding and both enabled states.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.TxPower;
using Keysight.SA.Data;
using ResourceCatalog = Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.TxPower
{
    /// <summary>
    /// represents SoftPanel for marker trace select control keys.
    /// </summary>
    class MarkerTracePanelInfo : SoftPanelInfo
    {
        #region Constructor

        /// <summary>
        /// Constructor of MarkerTracePanelInfo 
        /// </summary>
        /// <param name="data">data dictionary</param>
        public MarkerTracePanelInfo(IDataDictionary data)
            : base(data)
        {
            // These lookups must come before AddKeys, because AddKeys reads _selectedMarker and
            // _markerTraceArray to bind the list.
            _selectedMarker = data.SafeGet<IIntParameter>("SelectedMarker");
            _markerTraceArray = data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");

            m_MaxHoldState = data.SafeGet<IBooleanParameter>("TXP_MaxHoldState");
            m_MinHoldState = data.SafeGet<IBooleanParameter>("TXP_MinHoldState");

            AddKeys();

            // Each handler is subscribed only if its parameter was found.
            if (_selectedMarker != null)
            {
                AddEventInfo(_selectedMarker, OnSelectedMarkerChanged, "AfterValueChanged", true);
            }
            if (m_MinHoldState != null)
            {
                AddEventInfo(m_MinHoldState, OnMinHoldStateChanged, "AfterValueChanged", true);
            }
            if (m_MaxHoldState != null)
            {
                AddEventInfo(m_MaxHoldState, OnMaxHoldStateChanged, "AfterValueChanged", true);
            }

            // The delegate reads the current parameter values, not event data, so it can bring the
            // list binding and both hold keys up to date in one call.
            ActiveContext = (sender, e) =>
                {
                    OnSelectedMarkerChanged(sender, e);
                    OnMinHoldStateChanged(sender, e);
                    OnMaxHoldStateChanged(sender, e);
                };

        }//end of constructor

        #endregion
        protected void OnSelectedMarkerChanged(object sender, EventArgs e)
        {
            // Marker numbers are one-based and the array is zero-based, so SelectedMarker 3 binds
            // element 2. Index 0 is the list AddKeys adds, which is the only list this class adds.
            this.OneOfNInfoListCollection[0].BindParameter = _markerTraceArray[_selectedMarker.Value - 1];
        }//end of OnSelectedMarkerChanged
        protected void OnMinHoldStateChanged(object sender, EventArgs e)
        {
            // The Min Hold key is enabled exactly when TXP_MinHoldState is true.
            this.m_MinHoldTraceButton.Enabled = m_MinHoldState.Value;
        }//end of OnMinHoldStateChanged
        protected void OnMaxHoldStateChanged(object sender, EventArgs e)
        {
            // Same rule for the Max Hold key, driven by TXP_MaxHoldState.
            this.m_MaxHoldTraceButton.Enabled = m_MaxHoldState.Value;
        }//end of OnMaxHoldStateChanged
        #region Private Method

        /// <summary>
        /// Add Soft Keys
        /// </summary>
        private void AddKeys()
        {
            this.Title = ResourceCatalog.SoftpanelResources.MarkerTraceTitle;
            this.Name = "_markerTrace";

            // The average key gets one label line. Passing a second label makes AddOneOfN switch
            // that key to the two-supplemental style.
            m_AverageTraceButton = AddOneOfN("m_AverageTraceButton", "RF Envelope");
            m_MaxHoldTraceButton = AddOneOfN("m_MaxHoldTraceButton", "Max Hold", "RF Envelope");
            m_MinHoldTraceButton = AddOneOfN("m_MinHoldTraceButton", "Min Hold", "RF Envelope");

            HelpContext = 8030;
            m_AverageTraceButton.HelpContext = 8030;
            m_MaxHoldTraceButton.HelpContext = 8030;
            m_MinHoldTraceButton.HelpContext = 8030;
            
            // ButtonData is the MarkerTraceType value each key stands for within the list.
            m_AverageTraceButton.ButtonData = MarkerTraceType.Average;
            m_MaxHoldTraceButton.ButtonData = MarkerTraceType.MaxHold;
            m_MinHoldTraceButton.ButtonData = MarkerTraceType.MinHold;

            // The initial binding uses the same minus-one index as OnSelectedMarkerChanged, so
            // marker 1 binds element 0.
            OneOfNInfoList MarkerTraceInfoList = new OneOfNInfoList(
                m_AverageTraceButton,
                m_MaxHoldTraceButton,
                m_MinHoldTraceButton);

            // Bind the parameter and attach it to the collection
            MarkerTraceInfoList.BindParameter = _markerTraceArray[_selectedMarker.Value - 1];
            OneOfNInfoListCollection.Add(MarkerTraceInfoList);

        }//end of AddKeys

        /// <summary>
        /// Add a OneOfNSoftKey 
        /// </summary>
        /// <param name="name">name name</param>
        /// <param name="label">label label</param>
        /// <returns>return this created soft key</returns>
        private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, string label2 = null)
        {
            // The key starts in Numeric style with one label line. A non-null label2 adds a second
            // line and overrides the style to TwoSupplemental.
            IOneOfNSelectionSoftKeyInfo key = null;
            key = SoftKeyInfoFactory.CreateInstance(key);
            key.Name = name;
            key.ButtonStyle = ImmediateActionStyle.Numeric;
            key.LabelText1 = label;
            key.UserEnabled = true;

            if (label2 != null)
            {
                key.LabelText2 = label2;
                key.ButtonStyle = ImmediateActionStyle.TwoSupplemental;
            }

            // Every key made here calls Previous when clicked, in addition to its one-of-N
            // selection.
            key.Click += delegate
            {
                Previous();
            };

            this.Add(key);
            return key;
        }//end of AddOneOfN        
        #endregion

        #region Private Field
        private IOneOfNSelectionSoftKeyInfo m_AverageTraceButton;
        private IOneOfNSelectionSoftKeyInfo m_MaxHoldTraceButton;
        private IOneOfNSelectionSoftKeyInfo m_MinHoldTraceButton;
        private IBooleanParameter m_MaxHoldState;
        private IBooleanParameter m_MinHoldState;
        /// <summary>
        /// Holds a one-based marker number, which is decremented by one to index _markerTraceArray.
        /// </summary>
        private IIntParameter _selectedMarker;
        private IEnumParameterArray _markerTraceArray;
        #endregion
    }//end of class MarkerTracePanelInfo
}//end of namespace Agilent.SA.Measurements.TxPower
