/*
 * Builds a five-key soft panel for per-carrier settings of an ACP measurement and keeps each key
 * bound to the data parameters of the carrier that is currently selected. The constructor takes
 * the measurement from its arguments and creates the keys. ConnectEvents subscribes to changes of
 * the radio device, measurement method, carrier counts and selected carrier, then runs both
 * handlers once so the panel matches the current state. OnMeasMethodChanged sets which keys are
 * enabled, and UpdatePanel rebinds the keys to the BS or MS parameter arrays at the selected
 * carrier's index; both handlers queue their work through ParentControl. DisconnectEvents removes
 * the same handlers and clears the key bindings.
 */
namespace Agilent.SA.Measurements.Acpr
{
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Keysight.SA.Data;
    using Agilent.SA.InstInterfaces;
    using static Agilent.SA.MAC.AclrEnum;
    using Agilent.SA.Measurements;
    using Agilent.SA.Types;
    using Agilent.SA.Utils;
    using System;
    using System.Windows.Forms;

    internal class ConfigCarrierPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Taken from args[0]; it stays null when args is null or empty, or when args[0] is not an
        /// AcprMeasurement. Its MeasurementMode drives the constructor and both handlers, and it is
        /// handed on to the method sub-panel.
        /// </summary>
        private AcprMeasurement _theMeas;
        /// <summary>
        /// Binary toggle key: it is bound to the selected-carrier integer, and its toggle is bound
        /// to the coupling flag of that carrier.
        /// </summary>
        private IActiveFunctionSoftKeyInfo _carrier;
        private IRotarySoftKeyInfo _carrierPowerPresent;
        private IActiveFunctionSoftKeyInfo _carrierSpacing;
        private IActiveFunctionSoftKeyInfo _measNoiseBandwidth;
        /// <summary>
        /// Branch key that opens CarrierMethodPanelInfo for the same measurement.
        /// </summary>
        private IOneOfNBranchSoftKeyInfo _method;

        public ConfigCarrierPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            if (args != null && args.Length != 0)
            {
                _theMeas = args[0] as AcprMeasurement;
            }

            // Must run before the mode check below, because _method is created here; _theMeas is
            // assigned first because the method key's branch context captures it.
            InitializePanel();

            // Cannot change MeasurementMethod in aclrInterferer and aclrVictim.
            // Just leave it read-only.
            if (_theMeas.MeasurementMode == MeasMode.AclrInterferer || _theMeas.MeasurementMode == MeasMode.AclrVictim)
            {
                // Overrides the Visible = true set in InitializePanel, so only these two modes
                // hide the key.
                _method.Visible = false;
            }
        }

        private void InitializePanel()
        {
            // Each key is created here before any of its properties are set; the fields are null
            // until this point.
            _carrier = SoftKeyInfoFactory.CreateInstance(_carrier);
            _carrierPowerPresent = SoftKeyInfoFactory.CreateInstance(_carrierPowerPresent);
            _carrierSpacing = SoftKeyInfoFactory.CreateInstance(_carrierSpacing);
            _measNoiseBandwidth = SoftKeyInfoFactory.CreateInstance(_measNoiseBandwidth);
            _method = SoftKeyInfoFactory.CreateInstance(_method);

            _carrier.BinaryLeftText = ResourceCatalog.SoftpanelResources.Couple;
            _carrier.BinaryRightText = ResourceCatalog.SoftpanelResources.Man;
            _carrier.BinaryVisible = true;

            // Toggle between the Couple and Man texts set above; UpdatePanel later hides the
            // toggle for the first carrier.
            _carrier.ButtonStyle = ActiveFunctionStyle.BinaryToggle;
            _carrier.Enabled = true;            // Driven by code
            _carrier.HelpContext = 7021;
            _carrier.KeyState = SoftKeyStates.Inactive;
            _carrier.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Carrier);
            _carrier.Name = "_carrier";
            _carrier.Position = 0;
            _carrier.UserEnabled = true;
            _carrier.Visible = true;            // Driven by code

            // A rotary key with exactly two entries, mapping the Yes and No labels to YesNoType
            // values.
            _carrierPowerPresent.AddElement(ResourceCatalog.SoftpanelResources.Yes, YesNoType.Yes);
            _carrierPowerPresent.AddElement(ResourceCatalog.SoftpanelResources.No, YesNoType.No);
            _carrierPowerPresent.ButtonStyle = RotaryStyle.One;
            _carrierPowerPresent.Enabled = true;            // Driven by code
            _carrierPowerPresent.HelpContext = 7023;
            _carrierPowerPresent.KeyState = SoftKeyStates.Inactive;
            _carrierPowerPresent.SetMultilineLabels(ResourceCatalog.SoftpanelResources.CarrierPwrPresent);
            _carrierPowerPresent.Name = "_carrierPowerPresent";
            _carrierPowerPresent.Position = 1;
            _carrierPowerPresent.UserEnabled = true;
            _carrierPowerPresent.Visible = true;

            _carrierSpacing.BinaryVisible = false;
            _carrierSpacing.ButtonStyle = ActiveFunctionStyle.Value;
            _carrierSpacing.Enabled = true;             // Driven by code
            _carrierSpacing.HelpContext = 7024;
            _carrierSpacing.KeyState = SoftKeyStates.Inactive;
            _carrierSpacing.SetMultilineLabels(ResourceCatalog.SoftpanelResources.CarrierSpacing);
            _carrierSpacing.Name = "_carrierSpacing";
            _carrierSpacing.Position = 2;
            _carrierSpacing.UserEnabled = true;
            _carrierSpacing.Visible = true;

            _measNoiseBandwidth.BinaryVisible = false;
            _measNoiseBandwidth.ButtonStyle = ActiveFunctionStyle.Both;
            _measNoiseBandwidth.Enabled = true;         // Driven by code
            _measNoiseBandwidth.HelpContext = 7025;
            _measNoiseBandwidth.KeyState = SoftKeyStates.Inactive;
            _measNoiseBandwidth.SetMultilineLabels(ResourceCatalog.SoftpanelResources.MeasurementNoiseBandwidth);
            _measNoiseBandwidth.Name = "_measNoiseBandwidth";
            _measNoiseBandwidth.Position = 3;
            _measNoiseBandwidth.UserEnabled = true;
            _measNoiseBandwidth.Visible = true;

            // Pressing the key opens CarrierMethodPanelInfo with the same measurement as its only
            // argument.
            _method.BranchContext = new SoftPanelActivationInfo(typeof(CarrierMethodPanelInfo), new object[] {_theMeas});
            _method.ButtonStyle = OneOfNBranchStyle.OneOfTwo;
            _method.Enabled = true;             // Driven by code
            _method.HelpContext = 7026;
            _method.KeyState = SoftKeyStates.Inactive;
            _method.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Method);
            _method.Name = "_method";
            _method.Position = 4;
            _method.UserEnabled = true;
            _method.Visible = true;

            // Keys are added in the same order as their Position values 0 to 4.
            Add(_carrier);
            Add(_carrierPowerPresent);
            Add(_carrierSpacing);
            Add(_measNoiseBandwidth);
            Add(_method);

            Name = "ConfigCarrierPanel";
            Title = ResourceCatalog.SoftpanelResources.CarriersTitle;
            HelpContext = 7086;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // Fetched through the indexer, while the other parameters use SafeGet; a value that is
            // not an IEnumParameter<RadioDevice> simply skips the subscription.
            IEnumParameter<RadioDevice> radioDevice = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
            if (radioDevice != null)
            {
                radioDevice.AfterValueChanged += new EventHandler(UpdatePanel);
            }

            IEnumParameter param = _dataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
            if (param != null)
            {
                param.AfterValueChanged += new EventHandler(OnMeasMethodChanged);
            }

            // Element 0 holds the BS carrier count and element 1 the MS count, as read by
            // SetupPanelWithBS and SetupPanelWithMS; a change to either one rebinds the panel.
            IIntParameterArray arr = _dataDictionary.SafeGet("AcpNumberOfCarriers") as IIntParameterArray;
            if (null != arr) 
            {
                arr[0].AfterValueChanged += new EventHandler(UpdatePanel);
                arr[1].AfterValueChanged += new EventHandler(UpdatePanel);
            }

            IIntParameter selectedCarrier = _dataDictionary.SafeGet("AcpSelectedCarrier") as IIntParameter;
            if (null != selectedCarrier)
            {
                selectedCarrier.AfterValueChanged += new EventHandler(UpdatePanel);

                // Lets the carrier key edit which carrier is selected; that change then fires
                // UpdatePanel, which rebinds the other keys.
                _carrier.SelectedDataParameter = selectedCarrier;
            }

            // Called once directly, with null event args, so the enabled states and bindings are
            // correct as soon as the panel connects rather than after the first parameter change.
            OnMeasMethodChanged(this, null);
            UpdatePanel(this, null);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IEnumParameter<RadioDevice> radioDevice = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
            if (radioDevice != null)
            {
                // Removing a new delegate instance works because delegates for the same target and
                // method compare equal.
                radioDevice.AfterValueChanged -= new EventHandler(UpdatePanel);
            }

            IEnumParameter param = _dataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
            if (param != null)
            {
                param.AfterValueChanged -= new EventHandler(OnMeasMethodChanged);
            }

            IIntParameterArray arr = _dataDictionary.SafeGet("AcpNumberOfCarriers") as IIntParameterArray;
            if (null != arr)
            {
                arr[0].AfterValueChanged -= new EventHandler(UpdatePanel);
                arr[1].AfterValueChanged -= new EventHandler(UpdatePanel);
            }

            IIntParameter selectedCarrier = _dataDictionary.SafeGet("AcpSelectedCarrier") as IIntParameter;
            if (null != selectedCarrier)
            {
                selectedCarrier.AfterValueChanged -= new EventHandler(UpdatePanel);
            }

            // Drops the key bindings so that the disconnected panel no longer points at carrier
            // parameters.
            _carrier.SelectedDataParameter = null;
            _carrierPowerPresent.SelectedEnumParameter = null;
            _carrierSpacing.SelectedDataParameter = null;
            _measNoiseBandwidth.SelectedDataParameter = null;
            _method.SelectedEnumParameter = null;
        }

        /// <summary>
        /// Reads the current method from the dictionary instead of from the event args, so the
        /// direct call with null args behaves like a real change. Method values without a case, and
        /// Swept combinations that match neither branch, leave the enabled states as they were.
        /// </summary>
        private void OnMeasMethodChanged(object sender, EventArgs e)
        {
            MethodInvoker invoker = new MethodInvoker(() =>
            {
                IEnumParameter measMethodParam = _dataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;

                if (measMethodParam != null)
                {
                    MeasurementMethod enumValue = (MeasurementMethod)measMethodParam.Value;

                    switch (enumValue)
                    {
                        case MeasurementMethod.Rms:
                        case MeasurementMethod.RmsPower:
                        case MeasurementMethod.RbwIntegrationTrace:
                            {
                                // Enable everything
                                _carrier.Enabled = true;
                                _carrierPowerPresent.Enabled = true;
                                _carrierSpacing.Enabled = true;
                                _measNoiseBandwidth.Enabled = true;
                                _method.Enabled = true;
                            }
                            break;
                        case MeasurementMethod.FftTrace:
                            {
                                // Only disable the measurement method
                                _carrier.Enabled = true;
                                _carrierPowerPresent.Enabled = true;
                                _carrierSpacing.Enabled = true;
                                _measNoiseBandwidth.Enabled = true;
                                _method.Enabled = false;
                            }
                            break;
                        case MeasurementMethod.Swept:
                            {
                                // Kept as object so it can hold either a MeasMode or a radio
                                // standard value. Boxed enum Equals compares both type and value,
                                // so a MeasMode never matches a RadioStandard case.
                                object measMode = _theMeas.MeasurementMode;
                                
                                // Power measurements do not have RadioStandard.
                                if (_theMeas.MeasurementMode == MeasMode.AclrMs)
                                {
                                    // For AclrMs the radio standard decides. For example, with
                                    // standard UserDefined every key is disabled, and with
                                    // SpuriousEmissions only the noise bandwidth key stays
                                    // enabled.
                                    measMode = (_dataDictionary.SafeGet<IEnumParameter>(Names.RadioStandard)).Value;
                                }

                                // Disable everything
                                if (measMode.Equals(MeasMode.SpectrumEmissionMask) || measMode.Equals(RadioStandard.UserDefined))
                                {
                                    _carrier.Enabled = false;
                                    _carrierPowerPresent.Enabled = false;
                                    _carrierSpacing.Enabled = false;
                                    _measNoiseBandwidth.Enabled = false;
                                    _method.Enabled = false;
                                }
                                // Only the measurement noise bandwidth stays enabled
                                else if (measMode.Equals(MeasMode.AclrInterferer) || measMode.Equals(RadioStandard.SpuriousEmissions))
                                {
                                    _carrier.Enabled = false;
                                    _carrierPowerPresent.Enabled = false;
                                    _carrierSpacing.Enabled = false;
                                    _measNoiseBandwidth.Enabled = true;
                                    _method.Enabled = false;
                                }
                            }
                            break;
                    }
                }
            });

            // The key updates run as a delegate handed to ParentControl, not directly on the
            // thread that raised the parameter event.
            ControlsHelper.SafeBeginInvoke(ParentControl, invoker);
        }

        private void UpdatePanel(object sender, EventArgs e)
        {
            MethodInvoker invoker = new MethodInvoker(() =>
            {
                IIntParameter selCarr = _dataDictionary.SafeGet("AcpSelectedCarrier") as IIntParameter;

                if (null != selCarr)
                {
                    // Converts the 1-based selected carrier into an array index; carrier 1 gives
                    // index 0 and carrier 3 gives index 2.
                    int index = selCarr.Value - 1;

                    // Hide the carrier numbering for the first carrier.
                    if (index == 0)
                    {
                        // The first carrier has no coupling choice, so its toggle is cleared and
                        // hidden; for every other carrier it is shown set to true.
                        _carrier.BinaryToggle = false;
                        _carrier.BinaryVisible = false;
                    }
                    else
                    {
                        _carrier.BinaryToggle = true;
                        _carrier.BinaryVisible = true;
                    }

                    // The first four modes always use the BS arrays. The second group chooses BS
                    // or MS from the radio device. Modes not listed, and radio device values other
                    // than BS and MS, leave the existing bindings in place.
                    switch (_theMeas.MeasurementMode)
                    {
                        case MeasMode.AclrMs:
                        case MeasMode.AclrMsBs:
                        case MeasMode.AclrBs:
                        case MeasMode.AclrBandPower:
                            {
                                SetupPanelWithBS(index);
                            }
                            break;

                        case MeasMode.AclrInterferer:
                        case MeasMode.AclrVictim:
                        case MeasMode.ModulationSpectrum:
                        case MeasMode.ModulationSpectrumPower:
                        case MeasMode.MccPower:
                        case MeasMode.MccSpectrogram:
                        case MeasMode.SpectrumEmissionMask:
                        case MeasMode.SpectrumEmissionMaskPower:
                        case MeasMode.SpectralSideband:
                        case MeasMode.Pre2018ChannelScanner:
                            {
                                IEnumParameter<RadioDevice> radioDevice = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;

                                if (radioDevice != null)
                                {
                                    switch (radioDevice.Value)
                                    {
                                        case RadioDevice.BS:
                                            {
                                                SetupPanelWithBS(index);
                                            }
                                            break;
                                        case RadioDevice.MS:
                                            {
                                                SetupPanelWithMS(index);
                                            }
                                            break;
                                    }
                                }
                            }
                            break;
                    }
                }
            });

            ControlsHelper.SafeBeginInvoke(ParentControl, invoker);
        }

        /// <summary>
        /// Carrier power present is enabled only when the BS carrier count differs from 1; for
        /// example, a count of 1 disables it and 3 enables it. This also writes that key's Enabled,
        /// so its final state depends on which of the two queued handlers runs last. Each key is
        /// then bound to the element at index of its BS array, and a missing array leaves that
        /// key's previous binding unchanged.
        /// </summary>
        private void SetupPanelWithBS(int index)
        {
            IIntParameterArray selCarr = _dataDictionary.SafeGet("AcpNumberOfCarriers") as IIntParameterArray;
            if (null != selCarr)
            {
                if (selCarr[0].Value != 1)
                {
                    _carrierPowerPresent.Enabled = true;
                }
                else
                {
                    _carrierPowerPresent.Enabled = false;
                }
            }

            IBooleanParameterArray carrBS = _dataDictionary.SafeGet("AcpCarrierCouplingArrayBS") as IBooleanParameterArray;

            if (null != carrBS)
            {
                _carrier.SelectedBooleanParameter = carrBS[index];
            }

            IEnumParameterArray carrPowPresentBS = _dataDictionary.SafeGet("AcpCarrierPowerPresentArrayBS") as IEnumParameterArray;

            if (null != carrPowPresentBS)
            {
                _carrierPowerPresent.SelectedEnumParameter = carrPowPresentBS[index];
            }

            IFrequencyParameterArray carrierSpacingArrayBS = _dataDictionary.SafeGet("AcpCarrierSpacingArray_BS") as IFrequencyParameterArray;

            if (null != carrierSpacingArrayBS)
            {
                _carrierSpacing.SelectedDataParameter = carrierSpacingArrayBS[index];
            }

            IFrequencyParameterArray carrierMeasNoiseBandwidthArrayBS = _dataDictionary.SafeGet("AcpCarrierMeasurementNoiseBandwidthArray_BS") as IFrequencyParameterArray;

            if (null != carrierMeasNoiseBandwidthArrayBS)
            {
                _measNoiseBandwidth.SelectedDataParameter = carrierMeasNoiseBandwidthArrayBS[index];
            }

            IEnumParameterArray carrierMethodArrayBS = _dataDictionary.SafeGet("AcpCarrierMethodArray_BS") as IEnumParameterArray;

            if (null != carrierMethodArrayBS)
            {
                _method.SelectedEnumParameter = carrierMethodArrayBS[index];
            }
        }

        /// <summary>
        /// Same steps as SetupPanelWithBS, but uses the MS carrier count (element 1) and the MS
        /// parameter arrays.
        /// </summary>
        private void SetupPanelWithMS(int index)
        {
            IIntParameterArray selCarr = _dataDictionary.SafeGet("AcpNumberOfCarriers") as IIntParameterArray;
            if (null != selCarr)
            {
                if (selCarr[1].Value != 1)
                {
                    _carrierPowerPresent.Enabled = true;
                }
                else
                {
                    _carrierPowerPresent.Enabled = false;
                }
            }

            IBooleanParameterArray arrMS = _dataDictionary.SafeGet("AcpCarrierCouplingArrayMS") as IBooleanParameterArray;

            if (null != arrMS)
            {
                _carrier.SelectedBooleanParameter = arrMS[index];
            }

            IEnumParameterArray arrPowPresentMS = _dataDictionary.SafeGet("AcpCarrierPowerPresentArrayMS") as IEnumParameterArray;

            if (null != arrPowPresentMS)
            {
                _carrierPowerPresent.SelectedEnumParameter = arrPowPresentMS[index];
            }

            IFrequencyParameterArray carrierSpacingArrayMS = _dataDictionary.SafeGet("AcpCarrierSpacingArray_MS") as IFrequencyParameterArray;

            if (null != carrierSpacingArrayMS)
            {
                _carrierSpacing.SelectedDataParameter = carrierSpacingArrayMS[index];
            }

            IFrequencyParameterArray carrierMeasNoiseBandwidthArrayMS = _dataDictionary.SafeGet("AcpCarrierMeasurementNoiseBandwidthArray_MS") as IFrequencyParameterArray;

            if (null != carrierMeasNoiseBandwidthArrayMS)
            {
                _measNoiseBandwidth.SelectedDataParameter = carrierMeasNoiseBandwidthArrayMS[index];
            }

            IEnumParameterArray carrierMethodArrayMS = _dataDictionary.SafeGet("AcpCarrierMethodArray_MS") as IEnumParameterArray;

            if (null != carrierMethodArrayMS)
            {
                _method.SelectedEnumParameter = carrierMethodArrayMS[index];
            }
        }
    }
}
