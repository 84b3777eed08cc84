/*
 * Builds and runs the Meas Setup soft-key panel for the ACP measurement. The constructor takes the
 * parent measurement and its mode, and then calls Initialize to create and style every key. Later,
 * InitializePanelInfo lays the keys out on two pages, binds them to data-dictionary parameters and
 * subscribes to parameter changes. The change handlers run on the panel's UI thread and keep key
 * enablement and readbacks in step with the phase-noise, measurement-method and carrier-count
 * settings. The Meas Preset key forwards to the measurement's Preset.
 */
using System;

using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Spectrum;
using Agilent.SA.Measurements;
using Agilent.SA.Utils;
using Agilent.SA.Application.Controls;
using Agilent.SA.MAC.PresentationShared;
using Agilent.SA.MAC.MeasCommon;
using Agilent.SA.MAC.Features;
using System.Windows.Forms;
using AclrEnum = Agilent.SA.MAC.AclrEnum;
using Agilent.SA.MAC.GeneralizedMeasShared;
using MeasScience;
using Agilent.SA.Graph;
using System.Collections;
using Agilent.SA.Application.Graph;
using Agilent.SA.Types;
using Agilent.SA.Spectrum.Graph;
using Agilent.SA.InstConfInterfaces;
using Agilent.SA.MAC.Shared;

namespace Agilent.SA.Measurements.Acpr
{
    /// <summary>
    /// Contains the MeasSetup panel SoftKeys and their descriptions
    /// </summary>
    public class MeasSetupPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Key fields start out null; they stay null until Initialize assigns them through
        /// SoftKeyInfoFactory, so no member may touch them before the constructor has run
        /// Initialize.
        /// </summary>
        IActiveFunctionSoftKeyInfo _averageNumber;
        IRotarySoftKeyInfo _averageMode;
        protected IBranchSoftKeyInfo _carrierSetup;
        protected IBranchSoftKeyInfo _offsetLimits;
        protected IBranchSoftKeyInfo _innerOffsetLimits;
        protected IActiveFunctionSoftKeyInfo _carrierResult;
        protected IAutoOneOfNSoftKeyInfo _phaseNoiseOption;
        protected IOneOfNBranchSoftKeyInfo _measMethod;
        IOneOfNBranchSoftKeyInfo _measType;
        IRotarySoftKeyInfo _limitTest;
        IRotarySoftKeyInfo _offsetMethod;
        IActiveFunctionSoftKeyInfo _offsetFilterAlpha;
        protected IGreenSoftKeyInfo _measPreset;
        IRotarySoftKeyInfo _noiseCorrection;

        /// <summary>
        /// The measurement object instance
        /// </summary>
        protected MeasurementBase _theMeas;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dic">The dictionary needed by SoftPanelInfo</param>
        /// <param name="args">One element: the instance of parent AcprMeasurement</param>
        public MeasSetupPanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
            // A null or empty args, or a first element of another type, leaves _theMeas null and
            // m_measurementMode at its default value, and construction still goes on.
            if (args != null && args.Length > 0)
            {
                AcprMeasurement meas = args[0] as AcprMeasurement;
                if (meas != null)
                {
                    _theMeas = meas;
                    m_measurementMode = meas.MeasurementMode;
                }
            }
            // Initialize is virtual and runs from here, so an override executes before the body of
            // any derived constructor.
            Initialize();
        }

        /// <summary>
        /// Initialize KeyInfo
        /// </summary>
        protected virtual void Initialize()
        {
            // Every key is created before any property below is set on it, because the styling
            // code dereferences each field.
            _averageNumber = SoftKeyInfoFactory.CreateInstance(_averageNumber);
            _averageMode = SoftKeyInfoFactory.CreateInstance(_averageMode);
            _carrierSetup = SoftKeyInfoFactory.CreateInstance(_carrierSetup);
            _offsetLimits = SoftKeyInfoFactory.CreateInstance(_offsetLimits);
            _carrierResult = SoftKeyInfoFactory.CreateInstance(_carrierResult);
            _phaseNoiseOption = SoftKeyInfoFactory.CreateInstance(_phaseNoiseOption);
            _measMethod = SoftKeyInfoFactory.CreateInstance(_measMethod);
            _measType = SoftKeyInfoFactory.CreateInstance(_measType);
            _limitTest = SoftKeyInfoFactory.CreateInstance(_limitTest);
            _offsetMethod = SoftKeyInfoFactory.CreateInstance(_offsetMethod);
            _offsetFilterAlpha = SoftKeyInfoFactory.CreateInstance(_offsetFilterAlpha);
            _measPreset = SoftKeyInfoFactory.CreateInstance(_measPreset);
            _noiseCorrection = SoftKeyInfoFactory.CreateInstance(_noiseCorrection);


            // The On/Off binary half of this key is bound to "Average State" in BindData, and the
            // numeric half is bound to "Average Number".
            _averageNumber.BinaryLeftText = SoftpanelResources.On;
            _averageNumber.BinaryRightText = SoftpanelResources.Off;
            _averageNumber.BinaryVisible = true;
            _averageNumber.ButtonStyle = ActiveFunctionStyle.NumericEditor;
            _averageNumber.Enabled = true;
            _averageNumber.HelpContext = 7014;
            _averageNumber.KeyState = SoftKeyStates.None;
            _averageNumber.SetMultilineLabels(SoftpanelResources.AverageHoldNumber);
            _averageNumber.Name = "_averageNumber";
            _averageNumber.UserEnabled = true;
            _averageNumber.Visible = true;

            // The element values are ExpRepeat members, so the enum bound to "Average Mode" must
            // use these values for the toggle to track it.
            _averageMode.AddElement(SoftpanelResources.Exp, ExpRepeatParameter.ExpRepeat.Exponential);
            _averageMode.AddElement(SoftpanelResources.Repeat, ExpRepeatParameter.ExpRepeat.Repeat);
            _averageMode.ButtonStyle = RotaryStyle.BinaryToggle;
            _averageMode.Enabled = true;
            _averageMode.HelpContext = 7015;
            _averageMode.KeyState = SoftKeyStates.None;
            _averageMode.SetMultilineLabels(SoftpanelResources.AverageMode);
            _averageMode.Name = "_averageMode";
            _averageMode.UserEnabled = true;
            _averageMode.Visible = true;

            // Each branch key passes the parent measurement to its sub-panel through
            // SoftPanelActivationInfo, so a null _theMeas flows on to those panels as well.
            _carrierSetup.BranchContext = new SoftPanelActivationInfo(typeof(CarrierSetupPanelInfo), new object[] { _theMeas });
            _carrierSetup.ButtonStyle = BranchStyle.Standard;
            _carrierSetup.Enabled = true;
            _carrierSetup.HelpContext = 7085;
            _carrierSetup.KeyState = SoftKeyStates.None;
            _carrierSetup.SetMultilineLabels(SoftpanelResources.CarrierSetup);
            _carrierSetup.Name = "_carrierSetup";
            _carrierSetup.UserEnabled = true;
            _carrierSetup.Visible = true;

            _offsetLimits.BranchContext = new SoftPanelActivationInfo(typeof(OffsetLimitsPanelInfo), new object[] { _theMeas });
            _offsetLimits.ButtonStyle = BranchStyle.Standard;
            _offsetLimits.Enabled = true;
            _offsetLimits.HelpContext = 7087;
            _offsetLimits.KeyState = SoftKeyStates.None;
            _offsetLimits.SetMultilineLabels(SoftpanelResources.OffsetLimits);
            _offsetLimits.Name = "_offsetLimits";
            _offsetLimits.UserEnabled = true;
            _offsetLimits.Visible = true;

            _carrierResult.ButtonStyle = ActiveFunctionStyle.Progressive;
            _carrierResult.Enabled = true;
            _carrierResult.HelpContext = 7039;
            _carrierResult.KeyState = SoftKeyStates.None;
            _carrierResult.SetMultilineLabels(SoftpanelResources.CarrierResult);
            _carrierResult.Name = "_carrierResult";
            _carrierResult.UserEnabled = true;
            _carrierResult.Visible = true;

            // Unlike the other branches, this sub-panel receives plain integers and not the
            // measurement instance.
            _phaseNoiseOption.BranchContext = new SoftPanelActivationInfo(typeof(PhNoiseOptPanelInfo), new object[] { 7136, 7053, 7054, 7054, 7054 });
            _phaseNoiseOption.HelpContext = 7136;
            _phaseNoiseOption.KeyState = SoftKeyStates.None;
            _phaseNoiseOption.SetMultilineLabels(SoftpanelResources.PhNoiseOpt);
            _phaseNoiseOption.Name = "_phaseNoiseOption";
            _phaseNoiseOption.UserEnabled = true;
            // Visibility is fixed once here from LO-mode availability and is not changed again on
            // this panel, while Enabled stays true.
            _phaseNoiseOption.Visible = LOModeUtilities.PhaseNoiseOptimizationIsAvailable;
            _phaseNoiseOption.Enabled = true;

            _measMethod.BranchContext = new SoftPanelActivationInfo(typeof(MeasMethodPanelInfo), new object[] { _theMeas });
            _measMethod.ButtonStyle = OneOfNBranchStyle.Standard;
            _measMethod.Enabled = true;
            _measMethod.HelpContext = 7040;
            _measMethod.KeyState = SoftKeyStates.None;
            _measMethod.SetMultilineLabels(SoftpanelResources.MeasMethod);
            _measMethod.Name = "_measMethod";
            // No Visible is set here; the only place this panel changes the key's visibility is
            // InitializePanelInfo, which hides it in RRCEvm mode.
            _measMethod.UserEnabled = true;

            // The measurement-type sub-panel receives the mode rather than the measurement, so it
            // works even when _theMeas is null.
            _measType.BranchContext = new SoftPanelActivationInfo(typeof(MeasTypePanelInfo), new object[] { m_measurementMode });
            _measType.ButtonStyle = OneOfNBranchStyle.Standard;
            _measType.Enabled = true;
            _measType.HelpContext = 7041;
            _measType.KeyState = SoftKeyStates.None;
            _measType.SetMultilineLabels(SoftpanelResources.MeasType);
            _measType.Name = "_measType";
            _measType.UserEnabled = true;
            _measType.Visible = true;

            _limitTest.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            _limitTest.ButtonStyle = RotaryStyle.Standard;
            _limitTest.Enabled = true;
            _limitTest.HelpContext = 7042;
            _limitTest.KeyState = SoftKeyStates.None;
            _limitTest.SetMultilineLabels(SoftpanelResources.LimitTest);
            _limitTest.Name = "_limitTest";
            _limitTest.UserEnabled = true;
            _limitTest.Visible = true;

            _measPreset.ButtonStyle = GreenButtonStyle.Standard;
            // The handler is attached once per panel instance and calls the measurement's Preset
            // directly, without going through the data dictionary.
            _measPreset.Click += new EventHandler(OnMeasPresetClick);
            _measPreset.Enabled = true;
            _measPreset.HelpContext = 7045;
            _measPreset.KeyState = SoftKeyStates.None;
            _measPreset.SetMultilineLabels(SoftpanelResources.MeasPreset);
            _measPreset.Name = "_measPreset";
            _measPreset.UserEnabled = true;
            _measPreset.Visible = true;
            _measPreset.Position = 5;

            _noiseCorrection.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            _noiseCorrection.ButtonStyle = RotaryStyle.Standard;
            _noiseCorrection.Enabled = true;
            _noiseCorrection.HelpContext = 7074;
            _noiseCorrection.KeyState = SoftKeyStates.None;
            _noiseCorrection.SetMultilineLabels(SoftpanelResources.NoiseCorr);
            _noiseCorrection.Name = "_noiseCorrection";
            _noiseCorrection.UserEnabled = true;
            // The key is shown if either platform flag is set. For example, with
            // NoiseCorrectionSupported false and SteppedBucketsAvailable true the key is visible,
            // but OnMeasMethodChanged then disables it for the RRC, FFTRRC and ReferenceNoRRC
            // methods.
            Hashtable platformDb = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            _noiseCorrection.Visible = platformDb.SafeGet<bool>("NoiseCorrectionSupported") || platformDb.SafeGet<bool>("SteppedBucketsAvailable");

            this.Name = "MeasSetupPanel";
            this.Title = SoftpanelResources.MeasSetupTitle;
            this.HelpContext = 7084;
        }

        /// <summary>
        /// Create a collection of SoftKeys.
        /// </summary>
        public override void InitializePanelInfo()
        {
            // The base setup runs first, so that the Add calls below append to a freshly
            // initialised key collection.
            base.InitializePanelInfo();

            // The order of the Add calls sets the key positions: six keys before the page break,
            // and then method, type, limit test, noise correction and preset on the second page.
            this.Add(_averageNumber);
            this.Add(_averageMode);
            this.Add(_carrierSetup);
            this.Add(_offsetLimits);
            this.Add(_carrierResult);
            this.Add(_phaseNoiseOption);
            this.AddPageBreak();
            this.Add(_measMethod);
            this.Add(_measType);
            this.Add(_limitTest);
            this.Add(_noiseCorrection);
            this.Add(_measPreset);

            // Binding happens after the keys are added and before the subscriptions, so that the
            // handlers registered next act on keys that are already bound.
            BindData();

            AddEventInfo(_dataDictionary["Phase Noise Opt"], new EventHandler(OnPhaseNoiseOptionChanged), "AfterValueChanged", true);
            AddEventInfo(_dataDictionary["AcpMeasurementMethod"], new EventHandler(OnMeasMethodChanged), "AfterValueChanged", true);
            // The carrier-count array is optional. When it is absent, the Carrier Result key keeps
            // the Enabled value from Initialize.
            IIntParameterArray numberOfCarriers = _dataDictionary.SafeGet<IIntParameterArray>("AcpNumberOfCarriers");
            if (numberOfCarriers != null)
            {
                // Both array entries feed the same handler, which rereads the entry that belongs
                // to the active radio device, so a change to either one re-evaluates the same key.
                AddEventInfo(numberOfCarriers[0], new EventHandler(OnNumberOfCarriersChanged), "AfterValueChanged", true);
                AddEventInfo(numberOfCarriers[1], new EventHandler(OnNumberOfCarriersChanged), "AfterValueChanged", false);
            }

            // The whole condition holds only when the mode is RRCEvm, and in that mode the
            // measurement-method key is both disabled and hidden.
            if (m_measurementMode != MeasMode.LTEEvm && m_measurementMode != MeasMode.LTEDLEvm
                && m_measurementMode == MeasMode.RRCEvm)
            {
                _measMethod.Enabled = false;
                _measMethod.Visible = false;
            }
        }

        /// <summary>
        /// SafeGet plus "as" means a missing or differently typed parameter binds null instead of
        /// throwing. That key then shows no bound value.
        /// </summary>
        void BindData()
        {
            _averageNumber.SelectedDataParameter = _dataDictionary.SafeGet("Average Number") as IIntParameter;
            _averageNumber.SelectedBooleanParameter = _dataDictionary.SafeGet("Average State") as IBooleanParameter;
            _averageMode.SelectedEnumParameter = _dataDictionary.SafeGet("Average Mode") as IEnumParameter;

            _carrierResult.SelectedDataParameter = _dataDictionary.SafeGet("AcpCarrierResult") as IIntParameter;

            // The key's Auto state is bound to the "Auto" parameter here, while its readback text
            // comes from the separate "Phase Noise Opt" value in OnPhaseNoiseOptionChanged.
            _phaseNoiseOption.SelectedBooleanParameter = _dataDictionary.SafeGet("Phase Noise Opt Auto") as IBooleanParameter;

            _measMethod.SelectedEnumParameter = _dataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
            _measType.SelectedEnumParameter = _dataDictionary.SafeGet("AcpMeasurementType") as IEnumParameter;

            _limitTest.SelectedBooleanParameter = _dataDictionary.SafeGet("AcpLimitTest") as IBooleanParameter;

            _noiseCorrection.SelectedBooleanParameter = _dataDictionary.SafeGet("AcpNoiseCorrection") as IBooleanParameter;
        }

        /// <summary>
        /// The delegate runs later on the parent control's thread, so it reads whatever value the
        /// parameter holds at that moment, not at the moment of the event.
        /// </summary>
        void OnPhaseNoiseOptionChanged(object sender, EventArgs e)
        {
            MethodInvoker method = delegate
            {
                IIntParameter phaseNoiOpt = _dataDictionary.SafeGet("Phase Noise Opt") as IIntParameter;
                if (phaseNoiOpt != null)
                {
                    switch (phaseNoiOpt.Value)
                    {
                        case (int)PhaseNoiseOptimization.CloseIn:
                            _phaseNoiseOption.Readback1 = "Close-in";
                            break;
                        case (int)PhaseNoiseOptimization.WideOffset:
                            _phaseNoiseOption.Readback1 = "Wide-offset";
                            break;
                        case (int)PhaseNoiseOptimization.FastTuning:
                            _phaseNoiseOption.Readback1 = "Fast Tuning";
                            break;
                        // Any other value leaves the previous readback text in place, without
                        // clearing it.
                        default:
                            break;

                    }
                }
            };
            ControlsHelper.SafeBeginInvoke(this.ParentControl, method);
        }

        /// <summary>
        /// Each method sets which keys are enabled. ReferenceRRC and unknown methods change
        /// nothing, so they keep the states left by the previous method.
        /// </summary>
        void OnMeasMethodChanged(object sender, EventArgs e)
        {
            MethodInvoker method = delegate
            {
                Hashtable platformDb = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
                IEnumParameter measMethod = _dataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
                if (measMethod != null)
                {
                    // The raw int is cast straight to AclrEnum.MeasurementMethod, so the
                    // parameter's numbering must match that enum.
                    AclrEnum.MeasurementMethod newMeasMethod = (AclrEnum.MeasurementMethod)measMethod.Value;
                    switch (newMeasMethod)
                    {
                        case AclrEnum.MeasurementMethod.ReferenceRRC:
                            break;
                        case AclrEnum.MeasurementMethod.RRC:
                        case AclrEnum.MeasurementMethod.FFTRRC:
                            _measType.Enabled = true;
                            _noiseCorrection.Enabled = true;
                            // Noise correction is first enabled and then turned off again when
                            // stepped buckets are available. Both RRC and FFTRRC therefore end up
                            // disabled on such platforms.
                            if (platformDb.SafeGet<bool>("SteppedBucketsAvailable"))
                            {
                                // X-Series hardware:  no noise correction for Stepped and SteppedPeak
                                _noiseCorrection.Enabled = false;
                            }
                            break;
                        case AclrEnum.MeasurementMethod.RRCPulse:
                            _measType.Enabled = true;
                            _noiseCorrection.Enabled = true;
                            break;
                        case AclrEnum.MeasurementMethod.FFT:
                            _measType.Enabled = true;
                            _noiseCorrection.Enabled = false;
                            break;
                        case AclrEnum.MeasurementMethod.ReferenceNoRRC:
                            // The active standard is held as an object so that either a MeasMode
                            // or a RadioStandard can be compared below. Equals on boxed enums of
                            // different types is always false, so each kind needs its own check.
                            object activeStandard = m_measurementMode;
                            if (m_measurementMode == MeasMode.Fast)
                            {
                                // In Fast mode the radio-standard parameter decides the standard.
                                // This line assumes the parameter exists, because its Value is
                                // read without a null check.
                                activeStandard = _dataDictionary.SafeGet<IEnumParameter>(Names.RadioStandard).Value;
                            }
                            // A standard that is neither EVM nor LTE leaves both keys as they
                            // were, and only the stepped-bucket rule below can still change noise
                            // correction.
                            if (activeStandard.Equals(MeasMode.Evm) || activeStandard.Equals(RadioStandard.Evm))
                            {
                                _measType.Enabled = false;
                                _noiseCorrection.Enabled = false;
                            }
                            else if (activeStandard.Equals(MeasMode.LTEEvm) || activeStandard.Equals(RadioStandard.LongTermEvolution))
                            {
                                _measType.Enabled = true;
                                _noiseCorrection.Enabled = false;
                            }
                            if (platformDb.SafeGet<bool>("SteppedBucketsAvailable"))
                            {
                                // X-Series hardware:  no noise correction for Stepped and SteppedPeak
                                _noiseCorrection.Enabled = false;
                            }
                            break;
                        default:
                            break;
                    }
                }
            };
            ControlsHelper.SafeBeginInvoke(this.ParentControl, method);
        }

        /// <summary>
        /// Carrier Result stays usable only when the active device has more than one carrier. For
        /// example, a count of 1 disables it, and a count of 3 enables it.
        /// </summary>
        void OnNumberOfCarriersChanged(object sender, EventArgs e)
        {
            MethodInvoker method = delegate
            {
                RadioDevice activeDevice;
                if (m_measurementMode == MeasMode.Fast)
                {
                    // Fast mode skips the "Radio Device" lookup and always uses the BTS entry of
                    // the carrier array.
                    activeDevice = RadioDevice.BTS;
                }
                else
                {
                    IEnumParameter<RadioDevice> radioDevice = _dataDictionary.SafeGet("Radio Device") as IEnumParameter<RadioDevice>;
                    if (radioDevice == null)
                    {
                        // Without a radio-device parameter there is no entry to index, so the key
                        // keeps its current state.
                        return;
                    }
                    activeDevice = radioDevice.Value;
                }

                IIntParameterArray numberOfCarriers = _dataDictionary.SafeGet("AcpNumberOfCarriers") as IIntParameterArray;
                if (numberOfCarriers != null)
                {
                    // The enum value of the device is used directly as the array index, so the
                    // array's order must follow RadioDevice.
                    IIntParameter actDevModeParam = numberOfCarriers[(int)activeDevice];
                    if (actDevModeParam != null)
                    {
                        if (actDevModeParam.Value == 1)
                        {
                            _carrierResult.Enabled = false;
                        }
                        else
                        {
                            _carrierResult.Enabled = true;
                        }
                    }
                }
            };
            ControlsHelper.SafeBeginInvoke(this.ParentControl, method);
        }

        /// <summary>
        /// This runs on the thread that raises Click, without the BeginInvoke marshalling that the
        /// parameter handlers use.
        /// </summary>
        void OnMeasPresetClick(object sender, EventArgs e)
        {
            if (_theMeas != null)
            {
                _theMeas.Preset();
            }
        }

        /// <summary>
        /// Set only in the constructor. It selects the Fast-mode paths, the RRCEvm hiding and the
        /// mode passed to the measurement-type panel.
        /// </summary>
        private MeasMode m_measurementMode;
    }
}
