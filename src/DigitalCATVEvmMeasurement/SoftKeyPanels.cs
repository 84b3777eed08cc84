/*
 * Defines three softkey panels for the digital CATV EVM measurement, all reading their parameters
 * from the data dictionary given to their constructors. MarkerTracePanelInfo offers eight one-of-N
 * keys that choose which trace a marker is placed on. It rebinds that key group to the
 * marker-trace enum entry of the currently selected marker whenever the selected marker changes or
 * the panel becomes active. MeasFilterTypePanelInfo groups five filter keys bound to the
 * "MeasFilterType" parameter, and each key returns to the previous panel when pressed.
 * MeasSetupPanelInfo lays out averaging and interval keys, branch keys to other panels, and a key
 * that requests a measurement-setup preset from the state manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Instrument.Shared.AbstractMeasurements;
using Agilent.SA.Measurements.VectorSignalAnalysisCore;
using Agilent.SA.Serialize;
using Agilent.SA.Types;
using Agilent.Vsa.DataExchangeObject;
using Agilent.Vsa.DataExchangeObject.Factories;

using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    #region class MarkerTracePanelInfo

    /// <summary>
    /// Marker trace selection panel; its single key group is shared by all markers and is pointed
    /// at the selected marker's own parameter rather than holding one group per marker.
    /// </summary>
    internal class MarkerTracePanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_PolarTraceButton = null;
        private IOneOfNSelectionSoftKeyInfo m_EvmTraceButton = null;
        private IOneOfNSelectionSoftKeyInfo m_MagErrorTraceButton = null;
        private IOneOfNSelectionSoftKeyInfo m_PhaseErrorTraceButton = null;
        private IOneOfNSelectionSoftKeyInfo m_AmpvsFreqButton = null;
        private IOneOfNSelectionSoftKeyInfo m_PhasevsFreqButton = null;
        private IOneOfNSelectionSoftKeyInfo m_GDvsFreqButton = null;
        private IOneOfNSelectionSoftKeyInfo m_AmpvsTimeButton = null;

        /// <summary>
        /// One enum parameter per marker, indexed by marker number minus one; read together with
        /// m_SelectedMarker to pick the binding target.
        /// </summary>
        private IEnumParameterArray m_MarkerTraceArray;
        private IIntParameter m_SelectedMarker;

        public MarkerTracePanelInfo(IDataDictionary data, object[] args_event)
            : base(data, args_event)
        {
            m_MarkerTraceArray = data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_SelectedMarker = data.SafeGet<IIntParameter>("SelectedMarker");

            // AddKeys must run before the selected-marker event is wired, because the handler
            // indexes OneOfNInfoListCollection[0], which only exists once AddKeys has added the
            // list.
            AddKeys(args_event);
            AddEventInfo(m_SelectedMarker, OnSelectedMarkerChanged, "AfterValueChanged", true);
            // Rebinding again on activation makes the highlighted key match the marker selected at
            // the time the panel is shown, not only after a later change.
            ActiveContext = (sender, args) => OnSelectedMarkerChanged(sender, args);
        }

    #region Parameters

        private void OnSelectedMarkerChanged(object sender, EventArgs args)
        {
            // SelectedMarker is one-based and the array is zero-based, so marker 1 binds element 0
            // and marker 4 binds element 3; a value of 0 or one above the array length would index
            // out of range.
            OneOfNInfoListCollection[0].BindParameter = m_MarkerTraceArray[m_SelectedMarker.Value - 1];
        }

    #endregion

    #region Panel Information

        /// <summary>
        /// args[0] is read with "as", so if it is not an EventHandler every key gets a null Click
        /// handler; an empty args array would throw here.
        /// </summary>
        private void AddKeys(object[] args)
        {
            // This is the title of the panel.  This appears at the top of the panel and is displayed by the softkeys
            // that activate the panel.  It is also what is used to display the "breadcrumbs" to show what panel
            // you are in.  Breadcrumbs are usually generated automatically by the framework for any branch button.
            Title = SoftpanelResources.MarkerTrace;

            // This is the name of the panel.  This must be unique across the entire application.  This one isn't 
            // linked to a branch button so the name is just a generic name. 
            Name = "_MarkerTrace";

            // This is the help context id for the panel.  This is used when displaying help to identify which panel
            // you are in.   
            HelpContext = 41746;

            // A panel consists of one or many rows of buttons.
            m_PolarTraceButton = AddOneOfN("m_PolarTraceButton", "Polar Trace");
            m_EvmTraceButton = AddOneOfN("m_MERvsCarrButton", "EVM/MER");
            m_MagErrorTraceButton = AddOneOfN("m_MagErrorTraceButton", "Mag Error");
            m_PhaseErrorTraceButton = AddOneOfN("m_PhaseErrorTraceButton", "Phase Error");
            m_AmpvsFreqButton = AddOneOfN("m_AmpvsCarrButton", "Amptd vs. Freq");
            m_PhasevsFreqButton = AddOneOfN("m_PhasevsCarrButton", "Phase vs. Freq");
            m_GDvsFreqButton = AddOneOfN("m_GDvsCarrButton", "GD vs. Freq");
            m_AmpvsTimeButton = AddOneOfN("m_AmpvsTimeButton", "Amptd vs. Time");

            // Assign the button values to each of the soft key buttons.
            m_PolarTraceButton.ButtonData = MarkerTrace.PolarTrace;
            m_EvmTraceButton.ButtonData = MarkerTrace.Evm;
            m_MagErrorTraceButton.ButtonData = MarkerTrace.MagError;
            m_PhaseErrorTraceButton.ButtonData = MarkerTrace.PhaseError;
            m_AmpvsFreqButton.ButtonData = MarkerTrace.AmptdVsFreq;
            m_PhasevsFreqButton.ButtonData = MarkerTrace.PhaseVsFreq;
            m_GDvsFreqButton.ButtonData = MarkerTrace.GdVsFreq;
            m_AmpvsTimeButton.ButtonData = MarkerTrace.AmptdVsTime;


            // All eight keys share this one handler from the caller, so it cannot tell them apart
            // by delegate and has to use the sender.
            EventHandler eh = args[0] as EventHandler;
            m_PolarTraceButton.Click = eh;
            m_EvmTraceButton.Click = eh;
            m_MagErrorTraceButton.Click = eh;
            m_PhaseErrorTraceButton.Click = eh;
            m_AmpvsFreqButton.Click = eh;
            m_PhasevsFreqButton.Click = eh;
            m_GDvsFreqButton.Click = eh;
            m_AmpvsTimeButton.Click = eh;

            // Listing the buttons added here so they can all act together.
            OneOfNInfoList softKeyList = new OneOfNInfoList(
                        m_PolarTraceButton,
                        m_EvmTraceButton,
                        m_MagErrorTraceButton,
                        m_PhaseErrorTraceButton,
                        m_AmpvsFreqButton,
                        m_PhasevsFreqButton,
                        m_GDvsFreqButton,
                        m_AmpvsTimeButton);
            
            // This is the only list added by this class, which is why OnSelectedMarkerChanged can
            // address it as index 0.
            OneOfNInfoListCollection.Add(softKeyList);

        }

        /// <summary>
        /// Method to simplify the addition of one-of items.
        /// </summary>
        /// <returns>The soft key created so it can also be bound to a variable if desired.</returns>
        private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, string label2 = null)
        {            
            IOneOfNSelectionSoftKeyInfo button = null;
            // button is still null when passed, so the factory receives no instance, only the
            // argument's declared interface type.
            button = SoftKeyInfoFactory.CreateInstance(button);
            button.Name = name;

            button.LabelText1 = label;
            //If there is no label2 then just single button text is drawn
            button.ButtonStyle = ImmediateActionStyle.ImmediateAction;
            // Every call in this class omits label2, so all eight keys keep the single-line
            // ImmediateAction style; a non-null label2 switches the key to the two-line style.
            if (label2 != null)
            {
                button.LabelText2 = label2;
                button.ButtonStyle = ImmediateActionStyle.TwoLineImmedAction;
            }

            // Choosing a trace returns to the panel that opened this one instead of staying here.
            button.BranchContext = ReturnToPrevious;

            Add(button); // Adds the button to the current panel as indicated above
            return button;
        }

    #endregion
    }

    #endregion


    ///// Measurement Filter SoftPanel
    public class MeasFilterTypePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Holds the Data Dictionary for VSA
        /// </summary>
        private IDataDictionary m_data = null;

        // Softkey reference
        protected IOneOfNSelectionSoftKeyInfo _noFilterBtn;
        /// <summary>
        /// Like _noFilterBtn, each filter key is created in InitializeComponent and exposed
        /// read-only through a property.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo _rrcFilterBtn;
        protected IOneOfNSelectionSoftKeyInfo _gaussianFilterBtn;
        protected IOneOfNSelectionSoftKeyInfo _rectangularFilterBtn;
        protected IOneOfNSelectionSoftKeyInfo _lowPassFilterBtn;

        /// <summary>
        /// Initializes a new instance of the MeasFilterTypePanelInfo class.  Binds and intializes the clone controls
        /// </summary>
        /// <param name="data">DataDictionary for VSA</param>
        public MeasFilterTypePanelInfo(IDataDictionary data)
            : base(data)
        {
            m_data = data;
            // InitializeComponent must come first, because BindData builds the one-of-N list from
            // the button fields and would otherwise group null references.
            InitializeComponent();
            BindData();
        }

        /// <summary>
        /// Creates the five filter keys at positions 0 to 4, each starting with UserEnabled false,
        /// carrying its MeasFilterType value as ButtonData, and returning to the previous panel
        /// when clicked.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager resource = new ResourceManager(typeof(MeasFilterTypePanelInfo));

            // Softkey controls
            _noFilterBtn = SoftKeyInfoFactory.CreateInstance(_noFilterBtn);
            _rrcFilterBtn = SoftKeyInfoFactory.CreateInstance(_rrcFilterBtn);
            _gaussianFilterBtn = SoftKeyInfoFactory.CreateInstance(_gaussianFilterBtn);
            _rectangularFilterBtn = SoftKeyInfoFactory.CreateInstance(_rectangularFilterBtn);
            _lowPassFilterBtn = SoftKeyInfoFactory.CreateInstance(_lowPassFilterBtn);

            // 
            // _noFilterBtn
            // 
            _noFilterBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.ImmediateAction;
            _noFilterBtn.LabelText1 = resource.GetString("_noFilterBtnLabelText1");
            _noFilterBtn.Name = "No Filter";
            _noFilterBtn.UserEnabled = false;
            _noFilterBtn.ButtonData = MeasFilterType.None;
            _noFilterBtn.Click = new System.EventHandler(_noFilterBtn_Clicked);
            _noFilterBtn.Position = 0;

            // 
            // _rrcFilterBtn
            // 
            _rrcFilterBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.TwoLineImmedAction;
            _rrcFilterBtn.LabelText1 = resource.GetString("_rrcFilterBtnLabelText1");
            _rrcFilterBtn.LabelText2 = resource.GetString("_rrcFilterBtnLabelText2");
            _rrcFilterBtn.Name = "Root Raised Cosine";
            _rrcFilterBtn.UserEnabled = false;
            _rrcFilterBtn.ButtonData = MeasFilterType.RootRaisedCosine;
            _rrcFilterBtn.Click = new System.EventHandler(_rrcFilterBtn_Clicked);
            _rrcFilterBtn.Position = 1;

            // 
            // _gaussianFilterBtn
            // 
            _gaussianFilterBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.ImmediateAction;
            _gaussianFilterBtn.LabelText1 = resource.GetString("_gaussianFilterBtnLabelText1");
            _gaussianFilterBtn.Name = "Gaussian";
            _gaussianFilterBtn.UserEnabled = false;
            _gaussianFilterBtn.ButtonData = MeasFilterType.Gaussian;
            _gaussianFilterBtn.Click = new System.EventHandler(_gaussianFilterBtn_Clicked);
            _gaussianFilterBtn.Position = 2;

            // 
            // _rectangularFilterBtn
            // 
            _rectangularFilterBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.ImmediateAction;
            _rectangularFilterBtn.LabelText1 = resource.GetString("_rectangularFilterBtnLabelText1");
            _rectangularFilterBtn.Name = "Rectangular";
            _rectangularFilterBtn.UserEnabled = false;
            _rectangularFilterBtn.ButtonData = MeasFilterType.Rectangular;
            _rectangularFilterBtn.Click = new System.EventHandler(_rectangularFilterBtn_Clicked);
            _rectangularFilterBtn.Position = 3;

            // 
            // _lowPassFilterBtn
            // 
            _lowPassFilterBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.ImmediateAction;
            _lowPassFilterBtn.LabelText1 = resource.GetString("_lowPassFilterBtnLabelText1");
            _lowPassFilterBtn.Name = "Low Pass";
            _lowPassFilterBtn.UserEnabled = false;
            _lowPassFilterBtn.ButtonData = MeasFilterType.LPF;
            _lowPassFilterBtn.Click = new System.EventHandler(_lowPassFilterBtn_Clicked);
            _lowPassFilterBtn.Position = 4;

            // 
            // add all the controls
            // 
            Add((ISoftKeyInfo)_noFilterBtn);
            Add((ISoftKeyInfo)_rrcFilterBtn);
            Add((ISoftKeyInfo)_gaussianFilterBtn);
            Add((ISoftKeyInfo)_rectangularFilterBtn);
            Add((ISoftKeyInfo)_lowPassFilterBtn);

            base.Title = resource.GetString("Title");
            Name = "Meas Filter";
            ActiveContext = OnActiveContext;
        }


        private void BindData()
        {
            OneOfNInfoList list = new OneOfNInfoList(_noFilterBtn, _rrcFilterBtn, _gaussianFilterBtn, _rectangularFilterBtn, _lowPassFilterBtn);
            // Uses "as", so a missing entry or one that is not an IParameter leaves the list
            // unbound rather than throwing.
            list.BindParameter = _dataDictionary["MeasFilterType"] as IParameter;
            base.OneOfNInfoListCollection.Add(list);
        }

        #region Properties

        /// <summary>
        /// Gets the No Filter softkey
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo NoFilter
        {
            get { return _noFilterBtn; }
        }

        /// <summary>
        /// Gets the RRC Filter softkey
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo RRCFilter
        {
            get { return _rrcFilterBtn; }
        }

        /// <summary>
        /// Gets the Gaussian Filter softkey
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo GaussianFilter
        {
            get { return _gaussianFilterBtn; }
        }

        /// <summary>
        /// Gets the Rect Filter softkey
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo RectangularFilter
        {
            get { return _rectangularFilterBtn; }
        }

        /// <summary>
        /// Gets the Low Pass Filter softkey
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo LowPassFilter
        {
            get { return _lowPassFilterBtn; }
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Empty; the panel needs no refresh when it becomes active.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The selection itself is applied through the bound one-of-N list, so each filter handler
        /// only has to leave the panel; the other four handlers do the same.
        /// </summary>
        private void _noFilterBtn_Clicked(object sender, EventArgs e)
        {
            Previous();
        }

        private void _rrcFilterBtn_Clicked(object sender, EventArgs e)
        {
            Previous();
        }

        private void _gaussianFilterBtn_Clicked(object sender, EventArgs e)
        {
            Previous();
        }

        private void _rectangularFilterBtn_Clicked(object sender, EventArgs e)
        {
            Previous();
        }

        private void _lowPassFilterBtn_Clicked(object sender, EventArgs e)
        {
            Previous();
        }
        #endregion

    }


    /// <summary>
    /// Class for Meas Setup Panel
    /// </summary>
    public class MeasSetupPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Holds the Data Dictionary for VSA
        /// </summary>
        private IDataDictionary m_data = null;

        /// <summary>
        /// The measurement 
        /// </summary>
        private readonly MeasurementBase m_theMeasurement;

        /// <summary>
        /// Enumeration for the radio standards
        /// </summary>
        private IEnumParameter m_radioStd;

        // Softkey reference
        protected IActiveFunctionSoftKeyInfo _avgHoldNumBtn;
        /// <summary>
        /// Rotary key whose two text elements map to the exp and repeat values of the "Average
        /// Mode" enum.
        /// </summary>
        protected IRotarySoftKeyInfo _avgModeBtn;
        protected IActiveFunctionSoftKeyInfo _measIntervalBtn;
        /// <summary>
        /// Branch keys whose BranchContext opens the adaptive equalizer, decode and advanced panels
        /// respectively.
        /// </summary>
        protected IBranchSoftKeyInfo _adapitveEQBtn;
        protected IBranchSoftKeyInfo _decodeBtn;
        protected IBranchSoftKeyInfo _advancedBtn;
        protected IGreenSoftKeyInfo _measPresetBtn;

        /// <summary>
        /// Initializes a new instance of the MeasSetupPanelInfo class.  Binds and intializes the clone controls
        /// </summary>
        /// <param name="data">DataDictionary for vector</param>
        /// <param name="args">arguments passed in with the event</param>
        public MeasSetupPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            m_data = data;
            // Read here so ConnectEvents and DisconnectEvents can attach and detach its
            // AfterValueChanged handler.
            m_radioStd = m_data.SafeGet<IEnumParameter>("Radio Std");

            // When args is null or empty, or its first item is null or not a MeasurementBase,
            // m_theMeasurement stays null.
            if (((args != null) && (args.Length != 0) && (args[0] != null)))
            {
                m_theMeasurement = args[0] as MeasurementBase;
            }

            // Builds seven keys at positions 0 to 6 and makes the averaging key the active
            // function when "Average State" is true at construction.
            InitializeComponent();
        }

        /// <summary>
        /// Empty handler; it is still attached and detached in step with the panel's events.
        /// </summary>
        private void m_radioStd_ValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Creates and lays out the softkeys of this panel.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager resource = new ResourceManager(typeof(MeasSetupPanelInfo));

            // softkey controls
            _avgHoldNumBtn = SoftKeyInfoFactory.CreateInstance(_avgHoldNumBtn);
            _avgModeBtn = SoftKeyInfoFactory.CreateInstance(_avgModeBtn);
            _measIntervalBtn = SoftKeyInfoFactory.CreateInstance(_measIntervalBtn);
            _adapitveEQBtn = SoftKeyInfoFactory.CreateInstance(_adapitveEQBtn);
            _decodeBtn = SoftKeyInfoFactory.CreateInstance(_decodeBtn);
            _advancedBtn = SoftKeyInfoFactory.CreateInstance(_advancedBtn);
            _measPresetBtn = SoftKeyInfoFactory.CreateInstance(_measPresetBtn);

            // 
            // _avgHoldNumBtn
            // 
            _avgHoldNumBtn.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.NumberContinuousBinary;
            _avgHoldNumBtn.LabelText1 = resource.GetString("_avgHoldNumBtnLabelText1");
            _avgHoldNumBtn.BinaryLeftText = resource.GetString("_avgHoldNumBtnBinaryLeftText");
            _avgHoldNumBtn.BinaryRightText = resource.GetString("_avgHoldNumBtnBinaryRightText");
            _avgHoldNumBtn.SelectedDataParameter = _dataDictionary["Average Number"] as IIntParameter;
            _avgHoldNumBtn.SelectedBooleanParameter = _dataDictionary["Average State"] as IBooleanParameter;
            _avgHoldNumBtn.Position = 0;
            _avgHoldNumBtn.HelpContext = 41752;

            // 
            // _avgModeBtn
            // 
            _avgModeBtn.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Text;
            _avgModeBtn.LabelText1 = resource.GetString("_avgModeBtnLabelText1");
            _avgModeBtn.AddElement("Exp", ExpRepeatParameter.ExpRepeat.exp);
            _avgModeBtn.AddElement("Repeat", ExpRepeatParameter.ExpRepeat.repeat);
            _avgModeBtn.SelectedEnumParameter = _dataDictionary["Average Mode"] as IEnumParameter;
            _avgModeBtn.Position = 1;
            _avgModeBtn.HelpContext = 41753;

            // 
            // _measIntervalBtn
            // 
            _measIntervalBtn.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.NumberContinuous;
            _measIntervalBtn.LabelText1 = resource.GetString("_measIntervalBtnLabelText1");
            _measIntervalBtn.SelectedDataParameter = _dataDictionary["NumSymbols"] as INumericParameter;
            _measIntervalBtn.Position = 2;
            _measIntervalBtn.HelpContext = 41754;

            // 
            //  _adapitveEQBtn
            // 
            _adapitveEQBtn.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.TwoLineForwardBranch;
            _adapitveEQBtn.LabelText1 = resource.GetString("_adapitveEQBtnLabelText1");
            _adapitveEQBtn.LabelText2 = resource.GetString("_adapitveEQBtnLabelText2");
            _adapitveEQBtn.BranchContext = new SoftPanelActivationInfo(typeof(AdaptiveEqualizerPanelInfo));
            _adapitveEQBtn.Position = 3;
            _adapitveEQBtn.Visible = true;
            _adapitveEQBtn.HelpContext = 41755;

            // 
            // _decodeBtn
            //             
            _decodeBtn.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Forward;
            _decodeBtn.LabelText1 = resource.GetString("_decodeBtnLabelText1");
            _decodeBtn.BranchContext = new SoftPanelActivationInfo(typeof(DecodePanelInfo));
            _decodeBtn.Position = 4;
            _decodeBtn.UserEnabled = true;
            _decodeBtn.Visible = true;

            _decodeBtn.HelpContext = 41760;

            // 
            // _advancedBtn
            // 
            _advancedBtn.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Forward;
            _advancedBtn.LabelText1 = resource.GetString("_advancedBtnLabelText1");
            _advancedBtn.BranchContext = new SoftPanelActivationInfo(typeof(AdvancedPanelInfo));
            _advancedBtn.Position = 5;
            _advancedBtn.HelpContext = 41767;

            // 
            // _measPresetBtn
            // 
            _measPresetBtn.ButtonStyle = Agilent.SA.AppCommon.GreenButtonStyle.Standard;

            _measPresetBtn.LabelText1 = resource.GetString("_measPresetLabelText1");
            _measPresetBtn.Click = new System.EventHandler(OnMeasPresetPressed);
            _measPresetBtn.Position = 6;
            _measPresetBtn.HelpContext = 41773;

            Add((ISoftKeyInfo)_avgHoldNumBtn);
            Add((ISoftKeyInfo)_avgModeBtn);
            Add((ISoftKeyInfo)_measIntervalBtn);
            Add((ISoftKeyInfo)_adapitveEQBtn);
            Add((ISoftKeyInfo)_decodeBtn);
            Add((ISoftKeyInfo)_advancedBtn);
            Add((ISoftKeyInfo)_measPresetBtn);
            
            base.Title = resource.GetString("Title");
            Name = "MeasSetupPanelInfo";
            HelpContext = 41751;
            ActiveContext = OnActiveContext;

            if ((_avgHoldNumBtn != null) && _dataDictionary.SafeGet<IBooleanParameter>("Average State").Value)
            {
                ActiveFunction = _avgHoldNumBtn;
            }

        }

        /// <summary>
        /// Called each time the SoftPanel becomes Active
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnActiveContext(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Connect to events
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Subscribed after the base events are connected, and DisconnectEvents undoes it in
            // the reverse order.
            m_radioStd.AfterValueChanged += new EventHandler(m_radioStd_ValueChanged);
        }

        /// <summary>
        /// Disconnect from events
        /// </summary>
        protected override void DisconnectEvents()
        {
            // A new delegate for the same method and instance compares equal, so this removes the
            // handler that ConnectEvents added.
            m_radioStd.AfterValueChanged -= new EventHandler(m_radioStd_ValueChanged);
            base.DisconnectEvents();
        }

        /// <summary>
        /// get accessor for meas preset button
        /// </summary>
        public IGreenSoftKeyInfo MeasPresetButton
        {
            // Gives outside code access to the preset key created in InitializeComponent.
            get { return _measPresetBtn; }
        }

        /// <summary>
        /// Performs preset softkey functions
        /// </summary>
        /// <param name="sender">framework supplied</param>
        /// <param name="e">framework supplied</param>
        private void OnMeasPresetPressed(object sender, EventArgs e)
        {
            // While AppHelpProvider.State is true the press performs no preset.
            if (!AppHelpProvider.State)
            {
                // A direct cast: a null service passes through and is caught by the check below,
                // but a service that does not implement ISaveRecall throws InvalidCastException.
                ISaveRecall stateManager = (ISaveRecall)InstrumentServiceProvider.GetService<IStateManager>();
                if (stateManager != null)
                {
                    // Requests the measurement-setup kind of preset from the state manager.
                    stateManager.Preset(PresetType.MeasurementSetup);
                }
            }
        }
    }
}
