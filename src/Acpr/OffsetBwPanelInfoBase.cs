using System;
using System.Collections;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements;
using Agilent.SA.MAC;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.Acpr
{
    /// <summary>
    /// Base soft panel for the per-offset bandwidth menu. Subclasses must set every key-name
    /// property and SoftPanelInfoOfRbwControl before InitializePanelInfo runs, since ConfigEvents
    /// and the RBW control branch read them there.
    /// </summary>
    internal abstract class OffsetBwPanelInfoBase : SoftPanelInfo
    {
        /// <summary>
        /// soft key used to select resolution bandwidth for a specific offset
        /// </summary>
        protected IActiveFunctionSoftKeyInfo _resBw;
        /// <summary>
        /// Soft key used to select video bandwidth for a specific offset
        /// </summary>
        protected IActiveFunctionSoftKeyInfo _videoBw;
        /// <summary>
        /// Branch into the soft panel used to select rbw control setting
        /// for a specific offset
        /// </summary>
        protected IBranchSoftKeyInfo _rbwControl;
        /// <summary>
        /// Reference to ACPR main model object
        /// </summary>
        private AcprMeasurement _acpMeas;

        /// <summary>
        /// Getter for the data dictionary key name for Selected Offset
        /// </summary>
        public string SelectedOffsetKeyName
        {
            get;
            protected set;
        }

        /// <summary>
        /// Getter for the data dictionary key name for Base station Offset Res BW Mode
        /// </summary>
        public string OffsetResBwModeArrayBsKeyName
        {
            get;
            protected set;
        }

        /// <summary>
        /// Getter for the data dictionary key name for Base station Offset Video BW State
        /// </summary>
        public string OffsetVideoBwStateArrayBsKeyName
        {
            get;
            protected set;
        }

        /// <summary>
        /// Getter for the data dictionary key name for Base station Offset Filter type
        /// </summary>
        public string OffsetFilterTypeArrayBsKeyName
        {
            get;
            protected set;
        }

        /// <summary>
        /// Getter for the data dictionary key name for Base station Offset Rbw control
        /// </summary>
        public string OffsetFilterBwArrayBsKeyName
        {
            get;
            protected set;
        }

        /// <summary>
        /// Getter for the data dictionary key name for Mobile station Offset Res BW mode
        /// </summary>
        public string OffsetResBwModeArrayMsKeyName
        {
            get;
            protected set;
        }

        /// <summary>
        /// Getter for the data dictionary key name for Mobile station Offset Video BW State
        /// </summary>
        public string OffsetVideoBwStateArrayMsKeyName
        {
            get;
            protected set;
        }

        /// <summary>
        /// Getter for the data dictionary key name for Mobile station Offset Filter type
        /// </summary>
        public string OffsetFilterTypeArrayMsKeyName
        {
            get;
            protected set;
        }

        /// <summary>
        /// Getter for the data dictionary key name for Mobile station Offset Rbw control
        /// </summary>
        public string OffsetFilterBwArrayMsKeyName
        {
            get;
            protected set;
        }

        /// <summary>
        /// Getter for the data dictionary key name for Measurement method
        /// </summary>
        public string MeasMethodKeyName
        {
            get;
            protected set;
        }

        /// <summary>
        /// Getter for the data dictionary key name for BS Resolution BW UI value
        /// </summary>
        public string OffsetResBwArrayUiBsKeyName
        {
            get;
            protected set;
        }

        /// <summary>
        /// Getter for the data dictionary key name for BS Video BW UI value
        /// </summary>
        public string OffsetVideoBwArrayBsKeyName
        {
            get;
            protected set;
        }

        /// <summary>
        /// Getter for the data dictionary key name for MS Resolution BW UI value
        /// </summary>
        public string OffsetResBwArrayUiMsKeyName
        {
            get;
            protected set;
        }

        /// <summary>
        /// Getter for the data dictionary key name for MS Video BW UI value
        /// </summary>
        public string OffsetVideoBwArrayMsKeyName
        {
            get;
            protected set;
        }

        /// <summary>
        /// SoftPanelInfo of RbwControl
        /// </summary>
        public Type SoftPanelInfoOfRbwControl
        {
            get;
            protected set;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dic">IInstrumentDataDictionary</param>
        /// <param name="args">optional arguments</param>
        public OffsetBwPanelInfoBase(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // The measurement is taken from args[0]. If it is missing or of another type, _acpMeas
            // stays null, and UpdateContext will then throw on its first parameter change.
            ExtractArgs(args);
            // The measurement-method key is fixed here rather than left to a subclass, so every
            // derived panel listens to the same parameter.
            MeasMethodKeyName = "AcpMeasurementMethod";
        }

        /// <summary>
        /// Extract arguments
        /// </summary>
        /// <param name="args">optional arguments</param>
        private void ExtractArgs(object[] args)
        {
            // A null or empty args array is accepted without error, and the measurement reference
            // is simply left unset.
            if (args != null && args.Length > 0)
            {
                AcprMeasurement meas = args[0] as AcprMeasurement;

                if (meas != null)
                {
                    _acpMeas = meas;
                }
            }
        }

        /// <summary>
        /// Initialize panel info
        /// </summary>
        public override void InitializePanelInfo()
        {
           // The soft keys are created here rather than in the constructor, so that
           // InitializePanelInfo owns the whole build order.
           _resBw = SoftKeyInfoFactory.CreateInstance(_resBw);
           _videoBw = SoftKeyInfoFactory.CreateInstance(_videoBw);
           _rbwControl = SoftKeyInfoFactory.CreateInstance(_rbwControl);

           // Help IDs are assigned right after creation and before the keys are configured or
           // added, so each subclass can set them on the new instances.
           AssignHelpMapIDs();

           ConstructResBwSoftKey();

           ConstructVideoBwSoftKey();

           // This must run after the subclass has set SoftPanelInfoOfRbwControl, because the
           // branch context captures that type when it is built.
           ConstructRbwControlSoftKey();
              
           // The order of the Add calls sets the on-screen key order: RBW, then VBW, then RBW
           // control.
           Add(_resBw);
           Add(_videoBw);
           Add(_rbwControl);

           Name = "OffsetBwPanel";             
           Title = SoftpanelResources.OffsetBWTitle;
           // When the panel is entered fresh, rather than by returning from a child panel, RBW
           // becomes the active function.
           ActiveContext = OnActiveContext;

           // connect events
           ConfigEvents();
        }

        private void ConstructResBwSoftKey()
        {
            // res bw
            _resBw.ButtonStyle = ActiveFunctionStyle.Green;
            _resBw.SetMultilineLabels(SoftpanelResources.ResBw);
            _resBw.Enabled = true;
            _resBw.KeyState = SoftKeyStates.None;
            _resBw.Name = "_resBw";
        }

        private void ConstructVideoBwSoftKey()
        {
            // video bw
            _videoBw.ButtonStyle = ActiveFunctionStyle.Green;
            _videoBw.SetMultilineLabels(SoftpanelResources.VideoBw);
            _videoBw.Enabled = true;
            _videoBw.KeyState = SoftKeyStates.None;
            _videoBw.Name = "_videoBw";
        }

        /// <summary>
        /// The child panel receives the same measurement object, so it can resolve BS or MS itself.
        /// </summary>
        private void ConstructRbwControlSoftKey()
        {
            // rbw control                    
            _rbwControl.BranchContext = new SoftPanelActivationInfo(SoftPanelInfoOfRbwControl, new Object[] { _acpMeas } );
            _rbwControl.ButtonStyle = BranchStyle.Purple;
            _rbwControl.SetMultilineLabels(SoftpanelResources.RbwControl);
            _rbwControl.Enabled = true;
            _rbwControl.KeyState = SoftKeyStates.None;
            _rbwControl.Name = "_rbwControl";            
            // UserEnabled stays true while Enabled is toggled per offset in UpdateContext.
            _rbwControl.UserEnabled = true;
        }

        /// <summary>
        /// Assign help map ids
        /// </summary>
        protected abstract void AssignHelpMapIDs();

        /// <summary>
        /// Config the events
        /// </summary>
        protected virtual void ConfigEvents()
        {
            // Make this panel listen for the setting of the Radio Device
            AddEventInfo(_dataDictionary.SafeGet("Radio Device"),
                new EventHandler(OnParameterChanged), "AfterValueChanged",
                true);

            // add selected offset event
            AddEventInfo(_dataDictionary.SafeGet(SelectedOffsetKeyName),
                new EventHandler(OnParameterChanged), "AfterValueChanged",
                true);

            // Listen for changes on each parameter array for BS
            AddDataObjectsToEventInfo(OffsetResBwModeArrayBsKeyName);
            // Each element of the array is subscribed separately, because a change to one offset's
            // value does not raise the selected-offset event.
            AddDataObjectsToEventInfo(OffsetVideoBwStateArrayBsKeyName);
            AddDataObjectsToEventInfo(OffsetFilterTypeArrayBsKeyName);
            AddDataObjectsToEventInfo(OffsetFilterBwArrayBsKeyName);

            // Listen for changes on each parameter array for MS
            AddDataObjectsToEventInfo(OffsetResBwModeArrayMsKeyName);
            AddDataObjectsToEventInfo(OffsetVideoBwStateArrayMsKeyName);
            AddDataObjectsToEventInfo(OffsetFilterTypeArrayMsKeyName);
            AddDataObjectsToEventInfo(OffsetFilterBwArrayMsKeyName);

            // exclude null limits depends on MeasMethod
            AddEventInfo(_dataDictionary.SafeGet<IEnumParameter>(MeasMethodKeyName),
                OnMeasurementMethodChanged, "AfterValueChanged", true);                      
        }

        /// <summary>
        /// The key must resolve to an IParameterArray that is also enumerable. If it does not, the
        /// cast throws while events are being configured.
        /// </summary>
        protected void AddDataObjectsToEventInfo(string keyName)
        {            
            foreach (object data in (IEnumerable)(IParameterArray)_dataDictionary.SafeGet(keyName))
            {
                // The false flag differs from the true used for the scalar subscriptions above.
                AddEventInfo(data, OnParameterChanged,
                "AfterValueChanged", false);
            }
        }

        /// <summary>
        /// Handles ActiveContext
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void OnActiveContext(object sender, EventArgs e)
        {
            // IsPrevious is true when returning from a child panel, and in that case the active
            // function the user chose is kept.
            if ((e is ActiveContextEventArgs) && ((ActiveContextEventArgs)e).IsPrevious == false)
            {
                ActiveFunction = _resBw;
            }        
        }

        protected void OnParameterChanged(object sender, EventArgs e)
        {
            UpdateContext();
        }

        protected void OnMeasurementMethodChanged(object sender, EventArgs e)
        {
            UpdateGrayOut();
        }

        /// <summary>
        /// Updates the context
        /// </summary>
        private void UpdateContext()
        {
            // This throws if no AcprMeasurement was passed in the constructor arguments.
            MeasMode mode = _acpMeas.MeasurementMode;

            switch (mode)
            {
                #region BS(both 3GPP and non-3GPP)
                case MeasMode.StandardBS:
                case MeasMode.Nb_StandardBS:
                case MeasMode.Wb_StandardBS:
                case MeasMode.LTEDnlkBs:
                    UpdateContextWithBS();
                    break;

                #endregion BS(both 3GPP and non-3GPP)

                #region mixed: can be either BS or MS

                // Mixed modes follow the Radio Device setting. If that parameter is missing,
                // nothing is rebound and the keys keep their previous bindings.
                case MeasMode.StandardMs:
                case MeasMode.StandardRedCap:
                case MeasMode.WCDMABandClassSTD:
                case MeasMode.Nb_StandardMs:
                case MeasMode.Nb_StandardRedCap:
                case MeasMode.Wb_StandardMs:
                case MeasMode.Wb_StandardRedCap:
                case MeasMode.LTEUplkHailuoMs:
                case MeasMode.LTEUplkUdskyMs:
                case MeasMode.LTEUplkZhuoyueMs:
                    IEnumParameter<RadioDevice> radioDevice = _dataDictionary.SafeGet("Radio Device") as IEnumParameter<RadioDevice>;
                    if (radioDevice != null)
                    {
                        switch (radioDevice.Value)
                        {
                            case RadioDevice.BTS:
                                UpdateContextWithBS();
                                break;
                            case RadioDevice.MS:
                                UpdateContextWithMS();
                                break;
                            // Any radio device other than MS falls back to the BS arrays.
                            default:
                                UpdateContextWithBS();
                                break;
                        }
                    }
                    break;

                #endregion mixed: can be either BS or MS

                // LTEUplkLjMs is listed explicitly but uses the BS arrays, the same as any
                // unlisted mode.
                case MeasMode.LTEUplkLjMs:
                default:
                    UpdateContextWithBS();
                    break;
            }

        }

        /// <summary>
        /// Updates Context with BS parameters
        /// </summary>
        protected virtual void UpdateContextWithBS()
        {
            var parameters = new OffsetParameters
            {
                SelectedOffset = SelectedOffsetKeyName,
                OffsetResBwArray = OffsetResBwArrayUiBsKeyName,
                OffsetResBwModeArray = OffsetResBwModeArrayBsKeyName,
                OffsetVideoBwArray = OffsetVideoBwArrayBsKeyName,
                OffsetVideoBwStateArray = OffsetVideoBwStateArrayBsKeyName,
                OffsetFilterTypeArray = OffsetFilterTypeArrayBsKeyName,
                OffsetFilterBwArray = OffsetFilterBwArrayBsKeyName
            };

            UpdateContext(parameters);
        }

        /// <summary>
        /// Updates Context with MS parameters
        /// </summary>
        protected virtual void UpdateContextWithMS()
        {
            var parameters = new OffsetParameters
            {
                SelectedOffset = SelectedOffsetKeyName,
                OffsetResBwArray = OffsetResBwArrayUiMsKeyName,
                OffsetResBwModeArray = OffsetResBwModeArrayMsKeyName,
                OffsetVideoBwArray = OffsetVideoBwArrayMsKeyName,
                OffsetVideoBwStateArray = OffsetVideoBwStateArrayMsKeyName,
                OffsetFilterTypeArray = OffsetFilterTypeArrayMsKeyName,
                OffsetFilterBwArray = OffsetFilterBwArrayMsKeyName
            };

            UpdateContext(parameters);
        }

        /// <summary>
        /// Updates the context based on the given OffsetParameters object
        /// </summary>
        /// <param name="parameters">OffsetParameters</param>
        protected void UpdateContext(OffsetParameters parameters)
        {
            // The selected-offset enum value is used directly as the array index, so the enum
            // ordinals must match the array positions. For example, a value of 2 selects element
            // [2] in every array.
            int selectedOffset = (int)_dataDictionary.SafeGet<IEnumParameter>(parameters.SelectedOffset).Value;

            var resBwArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(parameters.OffsetResBwArray);
            _resBw.SelectedDataParameter = resBwArray[selectedOffset];

            var resBwModeArray = _dataDictionary.SafeGet<IBooleanParameterArray>(parameters.OffsetResBwModeArray);
            _resBw.SelectedBooleanParameter = resBwModeArray[selectedOffset];

            var videoBwArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(parameters.OffsetVideoBwArray);
            _videoBw.SelectedDataParameter = videoBwArray[selectedOffset]; 

            var videoBwStateArray = _dataDictionary.SafeGet<IBooleanParameterArray>(parameters.OffsetVideoBwStateArray);
            _videoBw.SelectedBooleanParameter = videoBwStateArray[selectedOffset];

            // if the RbwMode for the selected offset is auto, gray out the reference
            // key on the RbwControl panel
            _rbwControl.Enabled = !resBwModeArray[selectedOffset].Value;

            // The indirect text is updated last, after the bindings have switched to the BS or MS
            // arrays.
            UpdateIndirectText(selectedOffset, parameters);         
        }

        /// <summary>
        /// Updates indirect text for current offset
        /// </summary>
        /// <param name="selectedOffset">current offset</param>
        /// <param name="parameters">OffsetParameters object</param>
        private void UpdateIndirectText(int selectedOffset, OffsetParameters parameters)
        {           
            IEnumParameterArray filterTypeArray = _dataDictionary.SafeGet<IEnumParameterArray>(parameters.OffsetFilterTypeArray);
            FilterType filterType = (FilterType)filterTypeArray[selectedOffset].Value;

            // Filter types other than Gaussian and Flattop leave the previous indirect text
            // unchanged.
            switch (filterType)
            {
                case FilterType.GaussianType:
                    SetRbwControlIndirectText(selectedOffset, parameters);
                    break;
                case FilterType.FlattopType:
                    _rbwControl.IndirectText = SoftpanelResources.FlattopWithBrackets;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sets rbw indirect text for current offset
        /// </summary>
        /// <param name="selectedOffset">current offset</param>
        /// <param name="parameters">OffsetParameters object</param>
        private void SetRbwControlIndirectText(int selectedOffset, OffsetParameters parameters)
        {
            IEnumParameterArray filterBwArray = _dataDictionary.SafeGet<IEnumParameterArray>(parameters.OffsetFilterBwArray);
            FilterBW filterBw = (FilterBW)filterBwArray[selectedOffset].Value;

            switch (filterBw)
            {
                case FilterBW.Gaussian3db:
                    _rbwControl.IndirectText = SoftpanelResources.GaussianMinus3db;
                    break;
                case FilterBW.Gaussian6db:
                    _rbwControl.IndirectText = SoftpanelResources.GaussianMinus6dB;
                    break;
                // Any other Gaussian bandwidth leaves the previous text unchanged.
                default:
                    break;
            }
        }

        private void UpdateGrayOut()
        {
            // The key name is literal here but equals MeasMethodKeyName as set in the constructor.
            IEnumParameter measMethodEnum = _dataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;

            if (measMethodEnum != null)
            switch ((AclrEnum.MeasurementMethod)measMethodEnum.Value)
            {
                case AclrEnum.MeasurementMethod.DirectGsm:
                case AclrEnum.MeasurementMethod.SwitchedGsm:
                    Enabled = true;
                    break;
                case AclrEnum.MeasurementMethod.Dsss:
                case AclrEnum.MeasurementMethod.Dsss_Ofdm:
                case AclrEnum.MeasurementMethod.Ofdm: 
                    // The DSSS and OFDM methods disable the whole bandwidth panel, not just a
                    // single key.
                    Enabled = false;
                    break;
                default:
                    Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Inner class that is used to store necessary offset parameters
        /// </summary>
        protected class OffsetParameters
        {
            public string SelectedOffset { get; set; }

            public string OffsetResBwArray { get; set; }

            public string OffsetResBwModeArray { get; set; }

            public string OffsetVideoBwArray { get; set; }

            public string OffsetVideoBwStateArray { get; set; }

            public string OffsetFilterTypeArray { get; set; }

            public string OffsetFilterBwArray { get; set; }
        }
    }
}
