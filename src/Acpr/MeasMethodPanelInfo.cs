/*
 * Builds the ACP measurement-method soft panel: five mutually exclusive keys (integration
 * bandwidth, filtered integration bandwidth, RBW, Fast, Fast Power) grouped into one one-of-N list
 * bound to the "AcpMeasurementMethod" parameter. The constructor creates and configures the keys,
 * then hides some of them by the measurement's mode and by stepped-bucket support, and only then
 * builds the group. ConnectEvents subscribes to radio-standard and gate-state changes and runs
 * both handlers once; the handlers set the keys' Enabled flags through the panel's parent control.
 * Every key press toggles the "AcpResetMeasMethod" parameter, and every key except Fast Power also
 * returns to the previous panel.
 */
namespace Agilent.SA.Measurements.Acpr
{
    using System;
    using System.Windows.Forms;

    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Types;
    using Agilent.SA.Utils;
    using Keysight.SA.Data;

    using Agilent.SA.MAC;
    using Agilent.SA.AppCommon;

    /// <summary>
    /// Definition of the "MeasMethod" soft panel
    /// </summary>
    internal class MeasMethodPanelInfo : SoftPanelInfo
    {
        #region Member Variables

        private IOneOfNSelectionSoftKeyInfo _ibwSpeed;
        private IOneOfNSelectionSoftKeyInfo _ibwRange;
        private IOneOfNSelectionSoftKeyInfo _rbw;
        private IOneOfNSelectionSoftKeyInfo _fast;
        private IOneOfNSelectionBranchSoftKeyInfo _fastpower;
        /// <summary>
        /// Measurement passed as the first constructor argument. It stays null when args is empty
        /// or holds another type; then no mode-specific visibility is applied and every mode
        /// comparison in the handlers fails.
        /// </summary>
        private AcprMeasurement _theMeas;

        #endregion

        #region Constructors and Destructor

        public MeasMethodPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // The keys must exist before the mode switch below changes their visibility, so
            // InitializePanel runs first.
            InitializePanel();

            if (args != null && args.Length > 0)
            {
                _theMeas = args[0] as AcprMeasurement;
                if (_theMeas != null)
                {
                    // This switch only changes Visible; Enabled is handled separately by the event
                    // handlers. Modes in the first group keep the visibility InitializePanel set.
                    // For example, EVDO hides the filtered IBW, Fast and Fast Power keys, which
                    // leaves only IBW and RBW on screen.
                    switch (_theMeas.MeasurementMode)
                    {
                        case MeasMode.Acp:  // PAE
                        case MeasMode.WcdmaAcp: // WCDMA
                        case MeasMode.CdmaAcp:  // CDMA
                        case MeasMode.CdmaAcpBts:   // RfTest: CDMA BTS ACPR
                        case MeasMode.ExpandAcpBts:
                        case MeasMode.TD_SCDMA_AMLR:
                        case MeasMode.IEEE80211ACP:
                            break;
                        case MeasMode.MSR:
                            // enable rbw for ZeroSpan 
                            _rbw.Visible = IoUtils.ZeroSpanAvailable();
                            break;
                        case MeasMode.MSR_Nadc:
                            _ibwRange.Visible = false;
                            _fast.Visible = true;
                            break;
                        case MeasMode.EVDO:
                            _ibwRange.Visible = false;
                            _fast.Visible = false;
                            _fastpower.Visible = false;
                            break;
                        case MeasMode.OBW_ACP:
                        case MeasMode.OBW_ACP_SEGMENTED:
                        case MeasMode.OBW_ACP_WBCDMA_Segmented:
                            _rbw.Visible = false;
                            _fast.Visible = false;     // only FFT is allowed on OBW, it doesn't matter to set/reset this to false
                            break;

                        default:
                            // other mode such as GSM Multislot (ACP) etc should disable the Fast ACPR
                            _fast.Visible = false;
                            break;
                    }
                }
            }

            // for bucketSteppedMode, different measurement method option is supported. no need to show alternative softkeys
            if (InputOutputUtility.IsSteppedBucketsModeSupported(_dataDictionary))
            {
                _ibwRange.Visible = false; // filteredIBW
                _fast.Visible = false;
                _fastpower.Visible = false;
                _rbw.Visible = false;
            }

            // oneOf5Selection
            var oneOf5Selection = new OneOfNInfoList(_ibwSpeed, _ibwRange, _rbw, _fast, _fastpower);
            var measMethodEnumparam = _dataDictionary["AcpMeasurementMethod"] as IEnumParameter;
            if (measMethodEnumparam != null)
            {
                // Each key's ButtonData is an AclrEnum.MeasurementMethod value, and the group is
                // bound to the parameter of that method. When the parameter is missing or not an
                // enum parameter, the group is added unbound.
                oneOf5Selection.BindParameter = (IParameter)measMethodEnumparam;
            }

            base.OneOfNInfoListCollection.Add(oneOf5Selection);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Call the base class to make the connections
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // The radio standard is only checked in the PAE Acp mode, so only that mode subscribes
            // to it. DisconnectEvents tests the same condition, so the unsubscribe matches this
            // subscription.
            if (_theMeas != null && _theMeas.MeasurementMode == MeasMode.Acp)// PAE
            {
                // hook up the event on the underlying parameter to get notified when it changes
                var rsParam = _dataDictionary[Agilent.SA.Names.RadioStandard] as IEnumParameter;
                if (rsParam != null)
                {
                    rsParam.AfterValueChanged += OnRadioStandardChanged;
                }
            }

            var gsParam = _dataDictionary["GateState"] as IBooleanParameter;
            if (gsParam != null)
            {
                gsParam.AfterValueChanged += OnGateStateChanged;
            }

            // Initialize the soft key states
            OnRadioStandardChanged(this, null);
            OnGateStateChanged(this, null);
        }

        /// <summary>
        /// Call the base class to break the connections
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            // Same condition as in ConnectEvents, so the handler added there is the one removed
            // here.
            if (_theMeas != null && _theMeas.MeasurementMode == MeasMode.Acp)   // PAE
            {
                // unhook the event on the underlying parameter to avoid leaking memory
                var rsParam = _dataDictionary[Agilent.SA.Names.RadioStandard] as IEnumParameter;
                if (rsParam != null)
                {
                    rsParam.AfterValueChanged -= OnRadioStandardChanged;
                }
            }

            var gsParam = _dataDictionary["GateState"] as IBooleanParameter;
            if (gsParam != null)
            {
                gsParam.AfterValueChanged -= OnGateStateChanged;
            }
        }

        #endregion

        #region Private Methods

        private void InitializePanel()
        {
            // Create soft keys
            _ibwSpeed = SoftKeyInfoFactory.CreateInstance(_ibwSpeed);
            _ibwRange = SoftKeyInfoFactory.CreateInstance(_ibwRange);
            _rbw = SoftKeyInfoFactory.CreateInstance(_rbw);
            _fast = SoftKeyInfoFactory.CreateInstance(_fast);
            _fastpower = SoftKeyInfoFactory.CreateInstance(_fastpower);

            // Set soft key properties
            _ibwSpeed.ButtonData = AclrEnum.MeasurementMethod.Ibw;
            _ibwSpeed.ButtonStyle = ImmediateActionStyle.Normal;
            _ibwSpeed.Click += OnClick;
            _ibwSpeed.Enabled = true;
            _ibwSpeed.HelpContext = 7040;
            _ibwSpeed.KeyState = SoftKeyStates.Normal;
            _ibwSpeed.SetMultilineLabels(SoftpanelResources.IntegrationBW);
            _ibwSpeed.Name = "_ibw";
            _ibwSpeed.Position = 0;
            _ibwSpeed.UserEnabled = true;
            _ibwSpeed.Visible = true;

            _ibwRange.ButtonData = AclrEnum.MeasurementMethod.DynamicBw;
            _ibwRange.ButtonStyle = ImmediateActionStyle.Radio;
            _ibwRange.Click += OnClick;
            _ibwRange.Enabled = true;
            _ibwRange.HelpContext = 7040;
            _ibwRange.KeyState = SoftKeyStates.Normal;
            _ibwRange.SetMultilineLabels(SoftpanelResources.FilteredIbw);
            _ibwRange.Name = "_filteredIbw";
            _ibwRange.Position = 1;
            _ibwRange.SetMultilineSupplemental(SoftpanelResources.MaxDynamicRange);
            _ibwRange.UserEnabled = true;
            _ibwRange.Visible = true;

            _rbw.ButtonData = AclrEnum.MeasurementMethod.Rbw;
            _rbw.ButtonStyle = ImmediateActionStyle.Normal;
            _rbw.Click += OnClick;
            _rbw.Enabled = true;
            _rbw.HelpContext = 7040;
            _rbw.KeyState = SoftKeyStates.Normal;
            _rbw.SetMultilineLabels(SoftpanelResources.RBW);
            _rbw.Name = "_rbw";
            _rbw.Position = 2;
            _rbw.UserEnabled = true;
            _rbw.Visible = true;

            _fast.ButtonData = AclrEnum.MeasurementMethod.Fast;
            _fast.ButtonStyle = ImmediateActionStyle.Normal;
            _fast.Click += OnClick;
            _fast.Enabled = true;
            _fast.HelpContext = 7040;
            _fast.KeyState = SoftKeyStates.Normal;
            _fast.SetMultilineLabels(SoftpanelResources.Fast);
            _fast.Name = "_fast";
            _fast.Position = 3;
            _fast.UserEnabled = true;
            _fast.Visible = true;

            _fastpower.ButtonData = AclrEnum.MeasurementMethod.FastPower;
            // Fast Power is a branch key that activates FastPowerPanelInfo. Its click handler is
            // OnClickWithoutPrevious, which skips Previous(), unlike the other four keys.
            _fastpower.BranchContext = new SoftPanelActivationInfo(typeof(FastPowerPanelInfo));
            _fastpower.ButtonStyle = BranchStyle.Normal;
            _fastpower.Click += OnClickWithoutPrevious;
            _fastpower.Enabled = true;
            _fastpower.HelpContext = 7040;
            _fastpower.KeyState = SoftKeyStates.Normal;
            _fastpower.SetMultilineLabels(SoftpanelResources.FastPower);
            _fastpower.Name = "_fastpower";
            _fastpower.Position = 4;
            _fastpower.UserEnabled = true;
            _fastpower.Visible = true;

            var acpMeasurementMethodParam = _dataDictionary.SafeGet<IEnumParameter>("AcpMeasurementMethod");
            Enum fastPowerEnumValue = AclrEnum.MeasurementMethod.FastPower;
            // The key is hidden when the parameter's enum has no FastPower member, so it cannot
            // offer a value the parameter lacks. The mode switch and the stepped-bucket check in
            // the constructor can only hide it further.
            if (acpMeasurementMethodParam.Members[fastPowerEnumValue] == null)
            {
                _fastpower.Visible = false;
            }

            // Add soft keys
            Add(_ibwSpeed);
            Add(_ibwRange);
            Add(_rbw);
            Add(_fast);
            Add(_fastpower);

            // Set panel properties
            Name = "MeasMethodPanel";
            Title = SoftpanelResources.MeasMethodTitle;
            HelpContext = 7040;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Shared by the four immediate keys: toggles the reset flag, then leaves this panel
        /// through Previous().
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            SwapResetMeasMethod();
            Previous();
        }

        private void OnClickWithoutPrevious(object sender, EventArgs e)
        {
            SwapResetMeasMethod();
        }

        private void SwapResetMeasMethod()
        {
            // Inverts the boolean on each press, so consecutive presses alternate it, for example
            // false to true and then back to false. Nothing in this panel reads the value.
            var resetMeasMethod = _dataDictionary.SafeGet<IBooleanParameter>("AcpResetMeasMethod");
            resetMeasMethod.Value = !resetMeasMethod.Value;
        }

        private void OnRadioStandardChanged(object sender, EventArgs e)
        {
            // Enable Fast only for certain Radio Standards
            ControlsHelper.SafeBeginInvoke(
                (Control)ParentControl,
                new MethodInvoker(delegate
                {
                    // Only in Acp mode does the radio standard decide Fast; in every other mode
                    // this handler changes nothing.
                    if (_theMeas != null && _theMeas.MeasurementMode == MeasMode.Acp)   // PAE
                    {
                        var rsParam = _dataDictionary[Agilent.SA.Names.RadioStandard] as IEnumParameter;
                        if (rsParam != null)
                        {
                            // The value is cast to RadioStandard. For example, E-UTRA downlink
                            // enables Fast, while any non-E-UTRA standard disables it.
                            if (((RadioStandard)rsParam.Value).Equals(RadioStandard.EutraUplink)
                                || ((RadioStandard)rsParam.Value).Equals(RadioStandard.EutraDownlink))
                            {
                                _fast.Enabled = true;
                            }
                            else
                            {
                                _fast.Enabled = false;
                            }
                        }
                    }
                }));
        }

        private void OnGateStateChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(
                (Control)ParentControl,
                new MethodInvoker(delegate
                {
                    var gsParam = _dataDictionary["GateState"] as IBooleanParameter;
                    if (gsParam != null)
                    {
                        // Gate on: Fast and Fast Power are disabled, and RBW stays enabled only
                        // for EVDO. With a null measurement RBW is disabled too.
                        if (gsParam.Value == true)
                        {
                            // Disable RBW, Fast ACPR and FastPower
                            _fast.Enabled = false;
                            _fastpower.Enabled = false;
                            if (_theMeas != null && _theMeas.MeasurementMode == MeasMode.EVDO)
                            {
                                _rbw.Enabled = true;
                            }
                            else
                            {
                                _rbw.Enabled = false;
                            }
                        }
                        else
                        {
                            // Enable previous state of RBW
                            _rbw.Enabled = true;
                            _fastpower.Enabled = true;

                            if (_theMeas != null)
                            {
                                switch (_theMeas.MeasurementMode)
                                {
                                    case MeasMode.Acp:  // PAE
                                        // For Acp, the radio standard decides Fast again rather
                                        // than this switch setting it, so turning the gate off
                                        // does not enable Fast for a non-E-UTRA standard.
                                        OnRadioStandardChanged(this, null);
                                        break;
                                    case MeasMode.MSR:
                                    case MeasMode.MSR_Nadc:
                                        _fast.Enabled = true;
                                        break;
                                    default:
                                        // This branch covers modes where the constructor already
                                        // hid Fast. Enabled and Visible are set independently, so
                                        // a hidden key here is also disabled.
                                        _fast.Enabled = false;
                                        break;
                                }
                            }
                        }
                    }
                }));
        }

        #endregion
    }
}
