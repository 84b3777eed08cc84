/*
 * Builds the soft-key panels for a digital video EVM measurement. SelectTracePanelInfo offers a
 * one-of-N choice of marker trace and rebinds that choice to the selected marker's slot in an enum
 * parameter array, both when the marker changes and through its ActiveContext handler.
 * TraceDetectorPanelInfo and NormalizePanelInfo extend shared video panels. The first mirrors the
 * NormalizeState parameter's enabled state and on/off value onto its Normalize key, which branches
 * to the second. The second binds the normalization parameters and calls the measurement's
 * DoCopyTrace when Store Ref is clicked. The remaining panels bind carrier numbers, an aperture
 * and a bar-graph toggle to parameters looked up by name in the data dictionary.
 */
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.DisplayProcessing;
using Keysight.SA.Data;
using Agilent.SA.GpsaEngine.DrawObjects;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Vsa.LTE.UI.ObjectModel;
using Agilent.SA.Measurements.DemodCommon;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
	internal class SelectTracePanelInfo : SoftPanelInfo
	{
        /// <summary>
        /// Holds one trace-choice parameter per marker, indexed by marker number minus one.
        /// </summary>
        Keysight.SA.Data.IEnumParameterArray m_MarkerTraceArray;
        IIntParameter m_SelectedMarker;

		/// <summary>
		/// args_event[0] is taken with an `as` cast as the click handler for every trace key, so
		/// anything that is not an EventHandler leaves the keys without a click handler.
		/// </summary>
		public SelectTracePanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args_event)
			: base(data, args_event)
		{
            m_MarkerTraceArray = data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_SelectedMarker = data.SafeGet<IIntParameter>("SelectedMarker");

			AddKeys(args_event);

			// Rebinding after each marker change makes the trace keys show and set the trace of
			// the marker now selected.
			AddEventInfo(m_SelectedMarker, OnSelectedMarkerChanged, "AfterValueChanged", true);
            // Runs the same rebinding as the ActiveContext handler.
            ActiveContext = new EventHandler((sender, args) => { OnSelectedMarkerChanged(sender, args); });
        }

        protected void OnSelectedMarkerChanged(object sender, EventArgs args)
        {
            // SelectedMarker is 1-based, so marker 1 binds element 0 and marker 4 binds element 3;
            // its value must lie from 1 to the array length. Entry 0 of the collection is the only
            // list, the one that AddKeys adds, so AddKeys must run before this.
            OneOfNInfoListCollection[0].BindParameter = (IParameter)m_MarkerTraceArray[(int)m_SelectedMarker.Value - 1];
        }
            
        /// <summary>
        /// Each key carries a MarkerTrace value as its ButtonData.
        /// </summary>
        IOneOfNSelectionSoftKeyInfo m_PolarTraceButton;
        IOneOfNSelectionSoftKeyInfo m_MERvsCarrButton;
        IOneOfNSelectionSoftKeyInfo m_SpectrumButton;
        IOneOfNSelectionSoftKeyInfo m_AmpvsCarrButton;
        IOneOfNSelectionSoftKeyInfo m_PhasevsCarrButton;
        IOneOfNSelectionSoftKeyInfo m_GDvsCarrButton;
        IOneOfNSelectionSoftKeyInfo m_AmpvsTimeButton;
        IOneOfNSelectionSoftKeyInfo m_MERvsTimeButton;

        void AddKeys(object[] args)
		{
			// constant trace selection setting
			this.Title = SoftpanelResources.MarkerTrace;
			this.Name = "_MarkerTrace";
			this.HelpContext = 31143;

            m_PolarTraceButton = AddOneOfN("m_PolarTraceButton", "Polar Trace", null);
            m_MERvsCarrButton = AddOneOfN("m_MERvsCarrButton", "MER/EVM vs.", "Carr/Freq");
            m_SpectrumButton = AddOneOfN("m_SpectrumButton", "Spectrum", null);
            m_AmpvsCarrButton = AddOneOfN("m_AmpvsCarrButton", "Amptd vs. Carr", null);
            m_PhasevsCarrButton = AddOneOfN("m_PhasevsCarrButton", "Phase vs. Carr", null);
            m_GDvsCarrButton = AddOneOfN("m_GDvsCarrButton", "GD vs. Carr", null);
            m_AmpvsTimeButton = AddOneOfN("m_AmpvsTimeButton", "Amptd vs. Time", null);
            m_MERvsTimeButton = AddOneOfN("m_MERvsTimeButton", "MER vs. Time", null);

            // The order of keys on the panel comes from the list built below, not from this order,
            // so Spectrum sits third.
            m_PolarTraceButton.ButtonData = MarkerTrace.Polar;
            m_MERvsCarrButton.ButtonData = MarkerTrace.MERvsCarrier;
            m_AmpvsCarrButton.ButtonData = MarkerTrace.AmtdvsCarrier;
            m_PhasevsCarrButton.ButtonData = MarkerTrace.PhsvsCarrier;
            m_GDvsCarrButton.ButtonData = MarkerTrace.GraphdelayvsCarrier;
            m_AmpvsTimeButton.ButtonData = MarkerTrace.AmtdvsSymbol;
            m_MERvsTimeButton.ButtonData = MarkerTrace.MERvsSymbol;
            m_SpectrumButton.ButtonData = MarkerTrace.Frequency;

			// All eight keys share the caller's single handler.
			EventHandler bt = args[0] as EventHandler;
			m_PolarTraceButton.Click = bt;
			m_MERvsCarrButton.Click = bt;
            m_AmpvsCarrButton.Click = bt;
            m_PhasevsCarrButton.Click = bt;
            m_GDvsCarrButton.Click = bt;
            m_AmpvsTimeButton.Click = bt;
            m_MERvsTimeButton.Click = bt;
            m_SpectrumButton.Click = bt;

            // Grouping the keys makes them one mutually exclusive choice, stored as entry 0 of
            // OneOfNInfoListCollection.
            OneOfNInfoList list = new OneOfNInfoList(
				m_PolarTraceButton,
				m_MERvsCarrButton,
                m_SpectrumButton,
                m_AmpvsCarrButton,
                m_PhasevsCarrButton,
                m_GDvsCarrButton,
                m_AmpvsTimeButton,
                m_MERvsTimeButton
            );
			OneOfNInfoListCollection.Add(list);
        }

        /// <summary>
        /// A second label switches the key to the InPlusUp style for a two-line label, as on the
        /// MER/EVM key; without one the style stays Normal. Every key returns to the previous panel
        /// after it is pressed.
        /// </summary>
        IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, string label2 = null)
        {
            IOneOfNSelectionSoftKeyInfo softKeyInfo = null;
            softKeyInfo = SoftKeyInfoFactory.CreateInstance(softKeyInfo);
            softKeyInfo.Name = name;
            softKeyInfo.LabelText1 = label;
            softKeyInfo.ButtonStyle = ImmediateActionStyle.Normal;
            if (label2 != null)
            {
                softKeyInfo.LabelText2 = label2;
                softKeyInfo.ButtonStyle = ImmediateActionStyle.InPlusUp;
            }
            softKeyInfo.BranchContext = ReturnToPrevious;
            Add(softKeyInfo);

            return softKeyInfo;
        } 
	};

    public class TraceDetectorPanelInfo : Agilent.SA.Measurements.ModAccuracyMeasurement.VideoTraceDetectorPanelInfo 
    {
        private IDataDictionary m_data;
        private IBooleanParameter m_normalizeStatePara;

        public TraceDetectorPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            m_data = data;
            m_normalizeStatePara = m_data.SafeGet<IBooleanParameter>("NormalizeState");
            // Passing the same args on lets args[1] reach NormalizePanelInfo's measurement lookup.
            m_normalizeBtn.BranchContext = new SoftPanelActivationInfo(typeof(NormalizePanelInfo), args);
            m_normalizeBtn.HelpContext = 31701;

            // Refreshes the Normalize key's enabled state and its On/Off text together.
            ActiveContext = new EventHandler((sender, e) => { NormalizeEnabledChanged(sender, e); NormalizeStateChange(sender, e); });
        }

        /// <summary>
        /// Each handler added here is removed in DisconnectEvents; keep the two lists matched so no
        /// subscription is left behind or doubled.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_normalizeStatePara.EnabledChanged += NormalizeEnabledChanged;
            m_normalizeStatePara.AfterValueChanged += NormalizeStateChange;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            m_normalizeStatePara.EnabledChanged -= NormalizeEnabledChanged;
            m_normalizeStatePara.AfterValueChanged -= NormalizeStateChange;
        }

        private void NormalizeEnabledChanged(object sender, EventArgs e)
        {
            m_normalizeBtn.Enabled = m_normalizeStatePara.Enabled;
        }

        private void NormalizeStateChange(object sender, EventArgs e)
        {
            // For example, a true value shows "[On]" under the Normalize label, and false shows
            // "[Off]".
            m_normalizeBtn.SetMultilineSupplemental(m_normalizeStatePara.Value ? "[" + 
                SoftpanelResources.On + "]" : "[" + SoftpanelResources.Off + "]");
        }
    }

    public class NormalizePanelInfo : Agilent.SA.Measurements.ModAccuracyMeasurement.VideoNormalizePanelInfo
    {
        private EVMDigitalVideoMeasurement m_meas = null;

        /// <summary>
        /// When args holds at least two items and args[1] is an EVMDigitalVideoMeasurement, it
        /// becomes m_meas; otherwise m_meas stays null.
        /// </summary>
        public NormalizePanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // to get a reference to the measurement
            if (args != null && args.Length > 1) try
                {
                    EVMDigitalVideoMeasurement temp = args[1] as EVMDigitalVideoMeasurement;
                    if (temp != null)
                    {
                        m_meas = temp;
                    }
                }
                catch (Exception) { }

            ActiveContext = new EventHandler((sender, e) => { NormalizeEnabledChanged(sender, e); });
        }

        protected override void BindParameters()
        {
            base.BindParameters();

            // NormalizeState is looked up by name in each method rather than kept in a field.
            IBooleanParameter m_normalizeStatePara = m_data.SafeGet<IBooleanParameter>("NormalizeState");
            m_normState.SelectedBooleanParameter = m_normalizeStatePara;

            // Clicking the disabled key posts the parameter's own disabled-error text as an
            // advisory message.
            m_normState.DisabledClick = new EventHandler((sender, e) => 
                { PostMessage(m_normalizeStatePara.DisabledErrorMessage); });
            m_storeRef.Click += StoreRefClick;

            // These keys bind to the reference trace display, the normalize reference level and
            // the reference position.
            m_showRefTrace.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("RefTraceDisplay");
            m_normRLvl.SelectedDataParameter = m_data.SafeGet<IRelativeAmplitudeParameter>("NormalizeRefLevel");
            m_refPos.SelectedDataParameter = m_data.SafeGet<IIntParameter>("NormalizeRefPosition");
        }

        #region events
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            IBooleanParameter m_normalizeStatePara = m_data.SafeGet<IBooleanParameter>("NormalizeState");
            m_normalizeStatePara.EnabledChanged += NormalizeEnabledChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            IBooleanParameter m_normalizeStatePara = m_data.SafeGet<IBooleanParameter>("NormalizeState");
            m_normalizeStatePara.EnabledChanged -= NormalizeEnabledChanged;
        }

        private void NormalizeEnabledChanged(object sender, EventArgs e)
        {
            // The enabled flag is read fresh from the parameter, so both the event path and the
            // ActiveContext handler agree with the parameter.
            m_normState.Enabled = m_data.SafeGet<IBooleanParameter>("NormalizeState").Enabled;
        }

        private void StoreRefClick(object sender, EventArgs e)
        {
            // Copies through the measurement taken from args[1] in the constructor.
            m_meas.DoCopyTrace();
        }

        private void PostMessage(string msg)
        {
            IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
            // When no message service is registered, the message is dropped.
            if (ms != null) ms.PostAdvisoryMsg(msg);
        }
        #endregion
    }

    /// <summary>
    /// Shows two active-function keys for the start and stop carrier numbers, with labels and title
    /// read from resources keyed by this class's type.
    /// </summary>
    public class CarrierNumSettingsPanelInfo : SoftPanelInfo
    {
        public CarrierNumSettingsPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data)
        {
            InitializeComponent();
        }

        /// <summary>
        /// StartCarrNum sits at position 0 and StopCarrNum at position 1, each bound to the integer
        /// parameter of that name.
        /// </summary>
        public void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CarrierNumSettingsPanelInfo));
            this.HelpContext = 31203;
            m_StartCarrNum = SoftKeyInfoFactory.CreateInstance(m_StartCarrNum);
            m_StopCarrNum = SoftKeyInfoFactory.CreateInstance(m_StopCarrNum);
            // 
            // m_StartCarrNum
            // 
            m_StartCarrNum.ButtonStyle = ActiveFunctionStyle.Normal;
            m_StartCarrNum.LabelText1 = resources.GetString("StartCarrNumLabelText1");
            m_StartCarrNum.SelectedDataParameter = (Keysight.SA.Data.IParameter)this._dataDictionary.SafeGet<IIntParameter>("StartCarrNum");
            m_StartCarrNum.Position = 0;
            m_StartCarrNum.HelpContext = 31204;
            // 
            // m_StopCarrNum
            // 
            m_StopCarrNum.ButtonStyle = ActiveFunctionStyle.Normal;
            m_StopCarrNum.LabelText1 = resources.GetString("StopCarrNumLabelText1");
            m_StopCarrNum.SelectedDataParameter = (Keysight.SA.Data.IParameter)this._dataDictionary.SafeGet<IIntParameter>("StopCarrNum");
            m_StopCarrNum.Position = 1;
            m_StopCarrNum.HelpContext = 31205;
            // 
            // CarrierNumSettingsPanelInfo
            // 
            Add(m_StartCarrNum);
            Add(m_StopCarrNum);
            this.Title = resources.GetString("Title");
            this.Name = "Carrier Settings";
        }
        #region Properties
        public IActiveFunctionSoftKeyInfo StartCarrNumButton
        {
            get
            {
                return m_StartCarrNum;
            }
        }
        public IActiveFunctionSoftKeyInfo StopCarrNumButton
        {
            get
            {
                return m_StopCarrNum;
            }
        }
        #endregion

        #region Key Definitions

        IActiveFunctionSoftKeyInfo m_StartCarrNum;
        IActiveFunctionSoftKeyInfo m_StopCarrNum;
        #endregion
    }
    /// <summary>
    /// Shows a single aperture key bound to the "Aperture" double parameter.
    /// </summary>
    public class CFRViewSettingPanelInfo : SoftPanelInfo
    {
        public CFRViewSettingPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data)
        {
            InitializeComponent();
        }

        /// <summary>
        /// The aperture key uses the InPlusUp style with two resource labels and sits at position
        /// 1.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CFRViewSettingPanelInfo));
            this.HelpContext = 31207;
            _apertureSoftKeyInfo = SoftKeyInfoFactory.CreateInstance(_apertureSoftKeyInfo);
            // Aperture
            _apertureSoftKeyInfo.ButtonStyle = ActiveFunctionStyle.InPlusUp;
            _apertureSoftKeyInfo.LabelText1 = resources.GetString("_apertureSoftKeyInfoLabelText1");
            _apertureSoftKeyInfo.LabelText2 = resources.GetString("_apertureSoftKeyInfoLabelText2");
            _apertureSoftKeyInfo.Enabled = true;
            _apertureSoftKeyInfo.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("Aperture");
            _apertureSoftKeyInfo.Position = 1;
            _apertureSoftKeyInfo.HelpContext = 31708;
            // CFRViewSettingPanelInfo
            Add(_apertureSoftKeyInfo);
            this.Title = resources.GetString("Title");
            this.Name = "ViewSettings";
        }
        #region Data Members
        IActiveFunctionSoftKeyInfo _apertureSoftKeyInfo;
        #endregion
    }
    public class CIRPanelInfo : SoftPanelInfo
    {
        public CIRPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data)
        {
            InitializeComponent();
        }

        /// <summary>
        /// The bar-graph rotary maps "On" to true and "Off" to false on the "Bar Graph On"
        /// parameter. Only m_BarGraph is added to the panel.
        /// </summary>
        public void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CIRPanelInfo));
            this.HelpContext = 31208;
            m_PeakTable = SoftKeyInfoFactory.CreateInstance(m_PeakTable);
            m_PeakCriteria = SoftKeyInfoFactory.CreateInstance(m_PeakCriteria);
            m_BarGraph = SoftKeyInfoFactory.CreateInstance(m_BarGraph);
            // 
            // m_PeakTable
            // 
            m_PeakTable.ButtonStyle = BranchStyle.Normal;
            m_PeakTable.LabelText1 = resources.GetString("PeakTableLabelText1");
            m_PeakTable.BranchContext = new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.ModAccuracyMeasurement.PeakTablePanelInfo));
            m_PeakTable.Position = 0;
            // 
            // m_PeakCriteria
            // 
            m_PeakCriteria.ButtonStyle = BranchStyle.Normal;
            m_PeakCriteria.LabelText1 = resources.GetString("PeakCriteriaLabelText1");
            m_PeakCriteria.BranchContext = new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.ModAccuracyMeasurement.PeakCriteriaPanelInfo));
            m_PeakCriteria.Position = 1;
            // 
            // m_BarGraph
            // 
            m_BarGraph.ButtonStyle = RotaryStyle.Normal;
            m_BarGraph.LabelText1 = resources.GetString("BarGraphLabelText1");
            m_BarGraph.AddElement("On", true);
            m_BarGraph.AddElement("Off", false);
            m_BarGraph.SelectedBooleanParameter = this._dataDictionary.SafeGet<IBooleanParameter>("Bar Graph On");
            m_BarGraph.Position = 2;
            m_BarGraph.HelpContext = 31243;
            // 
            // CIRPanelInfo
            // 
            Add(m_BarGraph);
            this.Title = resources.GetString("Title");
            this.Name = "View Settings";
        }
        #region Data Members
        IBranchSoftKeyInfo m_PeakTable;
        IBranchSoftKeyInfo m_PeakCriteria;
        IRotarySoftKeyInfo m_BarGraph;
        #endregion
    }
}
