/*
 * Builds the Advanced soft-key panel: the constructor looks up measurement parameters in the data
 * dictionary, creates and binds every key in AddKeys, then registers value-change handlers that
 * keep a readback, key visibility and key enablement in step with those parameters. AddKeys must
 * run before the handlers are registered and before UpdateKeyStatusByLicense, because they all
 * write to the key fields it fills. ActiveContext replays three of the handlers when invoked.
 * ConnectEvents and DisconnectEvents add and remove a license-change subscription that
 * re-evaluates the visibility of the license-gated EVM Min key.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Dsp.Measurements.Wcdma;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.TMFramework;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.WcdmaEnums;

namespace Agilent.SA.Measurements.WcdmaRho
{
    class AdvancedPanelInfo : SoftPanelInfo
    {
        private IRotarySoftKeyInfo m_IQOffsetButton;

        private IActiveFunctionSoftKeyInfo m_AlphaButton;
        private IActiveFunctionSoftKeyInfo m_ChipRateButton;

        private IActiveFunctionSoftKeyInfo m_ActiveSetThresholdButton;

        private IRotarySoftKeyInfo m_keyDtxBurstDetect;
        private IRotarySoftKeyInfo m_keyRrcFilter;
        private IRotarySoftKeyInfo m_keyMultiChannelEstimator;
        private IRotarySoftKeyInfo m_keyTimingEstimation;
        private IRotarySoftKeyInfo m_keyFreqErrTolRange;
        private IAutoOneOfNSoftKeyInfo m_keyIfGain;
     
        private IActiveFunctionSoftKeyInfo m_keyPichCodeNumber;
        private IActiveFunctionSoftKeyInfo m_keyMichCodeNumber;

        private IActiveFunctionSoftKeyInfo m_SymbolRateButton;
        private IActiveFunctionSoftKeyInfo m_CodeNumberButton;

        private IRotarySoftKeyInfo m_EvmMinByIQImbalanceButton;
        private IRotarySoftKeyInfo m_IQImbalanceFreqCompButton;

        private IActiveFunctionSoftKeyInfo m_CaptureBufferOffsetButton;

        private IOneOfNBranchSoftKeyInfo m_keyEqualizerMode;

        /// <summary>
        /// Parameters the change handlers read; the constructor subscribes to each one only when it
        /// is non-null.
        /// </summary>
        private IBooleanParameter _ifGain;
        private IBooleanParameter _hsdpaEnable;
        private IBooleanParameter _hspaPlusEnable;
        private IBooleanParameter _multiChannelEstimatorParameter;

        /// <summary>
        /// Read through IsBase to decide which of the frequency-error and PICH/MICH keys are
        /// enabled.
        /// </summary>
        private IEnumParameter<RadioDevice> _radioDevice;

        public AdvancedPanelInfo(IDataDictionary data) : base(data)
        {
            _ifGain = _dataDictionary.SafeGet<IBooleanParameter>("IFGain");
            _hsdpaEnable = data.SafeGet<IBooleanParameter>("Hsdpa Enable");
            _hspaPlusEnable = data.SafeGet<IBooleanParameter>("Hspa Plus Enable");

            _multiChannelEstimatorParameter = data.SafeGet<IBooleanParameter>("Multi Channel Estimator");

            _radioDevice = data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");

            // Keys are created first: the license update and the handlers below write to key
            // fields that stay null until AddKeys has run.
            AddKeys();

            UpdateKeyStatusByLicense();

            // Each handler runs on its parameter's AfterValueChanged event; the two HSPA
            // parameters share OnHspaEnableChanged, so a change to either re-evaluates both.
            if (_ifGain != null)
                AddEventInfo(_ifGain, OnIfGainChnaged, "AfterValueChanged", true);

            if (_hsdpaEnable != null)
                AddEventInfo(_hsdpaEnable, OnHspaEnableChanged, "AfterValueChanged", true);

            if (_hspaPlusEnable != null)
                AddEventInfo(_hspaPlusEnable, OnHspaEnableChanged, "AfterValueChanged", true);

            if (_multiChannelEstimatorParameter != null)
                AddEventInfo(_multiChannelEstimatorParameter, OnMultiChannelEstimatorValueChanged, "AfterValueChanged", true);

            if (_radioDevice != null)
                AddEventInfo(_radioDevice, OnRadioDeviceChanged, "AfterValueChanged", true);

            // When invoked, this delegate recomputes the IF gain readback, the S-CCPCH key
            // visibility and the Timing Estimation enablement from current values, not only on a
            // change event.
            ActiveContext = delegate(object sender, EventArgs e)
            {
                OnIfGainChnaged(sender, e);
                OnHspaEnableChanged(sender, e);
                OnMultiChannelEstimatorValueChanged(sender, e);
                return;
            };
        }

        private void AddKeys()
        { 
            Title = "Advanced";
            Name = "_advanced";

            m_IQOffsetButton = AddRotaryKey("m_IQOffsetButton", RotaryStyle.Binary, "EVM Result", "I/Q Offset", null);
            m_IQOffsetButton.AddElement("Std", "Exclude");
            m_IQOffsetButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("EVM Result I/Q Offset Limit");

            // With BinaryActiveParam style, AddActiveFunctionKey uses only the Auto/Man binary
            // texts and ignores the null label2. The key carries both an amplitude value and the
            // Auto flag.
            m_ActiveSetThresholdButton = AddActiveFunctionKey("m_ActiveSetThresholdButton", ActiveFunctionStyle.BinaryActiveParam, "Active Thresh", null, null, "Auto", "Man");
            m_ActiveSetThresholdButton.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("Active Set Threshold");
            m_ActiveSetThresholdButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Active Set Threshold Auto");
            
            m_keyRrcFilter = AddRotaryKey("m_keyRrcFilter", RotaryStyle.Nominal, "RRC Filter", null, null);
            m_keyRrcFilter.AddElement("On", "Off");
            m_keyRrcFilter.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("RRC Filter");

            // With Nominal style only LabelText1 is applied, so the null text arguments have no
            // effect.
            m_AlphaButton = AddActiveFunctionKey("m_AlphaButton", ActiveFunctionStyle.Nominal, "Filter Alpha", null, null, null, null);
            m_AlphaButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("Alpha");
            
            m_ChipRateButton = AddActiveFunctionKey("m_ChipRateButton", ActiveFunctionStyle.Nominal, "Chip Rate", null, null, null, null);
            m_ChipRateButton.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("Chip Rate");

            m_keyDtxBurstDetect = AddRotaryKey("m_keyDtxBurstDetect", RotaryStyle.Binary, "DTX/Burst", "Detect", null);
            m_keyDtxBurstDetect.AddElement("On", "Off");
            m_keyDtxBurstDetect.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("DTX/Burst Detect");

            // This key and _multiChannelEstimatorParameter look up the same entry name, so
            // toggling it leads to OnMultiChannelEstimatorValueChanged, which enables or disables
            // Timing Estimation.
            m_keyMultiChannelEstimator = AddRotaryKey("m_keyMultiChannelEstimator", RotaryStyle.Binary, "Multi Channel", "Estimator", null);
            m_keyMultiChannelEstimator.AddElement("On", "Off");
            m_keyMultiChannelEstimator.SelectedBooleanParameter = (IBooleanParameter)_dataDictionary.NullCheck("Multi Channel Estimator");
            m_keyMultiChannelEstimator.UserEnabled = true; // Always enabled

            m_keyTimingEstimation = AddRotaryKey("m_keyTimingEstimation", RotaryStyle.Binary, "Timing", "Estimation", null);
            // Timing Estimation and Freq Err Tol Range map their labels to enum values through an
            // enum parameter instead of a boolean.
            m_keyTimingEstimation.AddElement("Ch-by-Ch", TimingEstimationType.ByChannel);
            m_keyTimingEstimation.AddElement("Global", TimingEstimationType.Global);
            m_keyTimingEstimation.SelectedEnumParameter = (IEnumParameter)_dataDictionary.NullCheck("Timing Estimation");
            m_keyTimingEstimation.UserEnabled = true; // Always enabled

            m_keyFreqErrTolRange = AddRotaryKey("m_keyFreqErrTolRange", RotaryStyle.Binary, "Freq Err", "Tol Range", null);
            m_keyFreqErrTolRange.AddElement("Normal", FrequencyToleranceRangeType.Normal);
            m_keyFreqErrTolRange.AddElement("Wide", FrequencyToleranceRangeType.Wide);
            m_keyFreqErrTolRange.SelectedEnumParameter = (IEnumParameter)_dataDictionary.NullCheck("Frequency Error Tolerance Range");
            m_keyFreqErrTolRange.UserEnabled = true; // Always enabled

            var downwardPanel = new SoftPanelActivationInfo(typeof(RhoIfGainPanelInfo));
            // Built without the helpers because it is an auto one-of-N branch key. Its selection
            // binds to IFGainAuto and branches into RhoIfGainPanelInfo, while its readback shows
            // IFGain through OnIfGainChnaged. Readback1 stays empty until that handler runs, and
            // visibility is fixed from IoUtils.IFGainIsAvailable at construction.
            m_keyIfGain = SoftKeyInfoFactory.CreateInstance(m_keyIfGain);
            m_keyIfGain.Name = "m_keyIfGain";
            m_keyIfGain.LabelText1 = "IF Gain";
            m_keyIfGain.Readback1 = "";
            Add(m_keyIfGain);
            m_keyIfGain.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            m_keyIfGain.BranchContext = downwardPanel;
            m_keyIfGain.Visible = IoUtils.IFGainIsAvailable;

            m_keyPichCodeNumber = AddActiveFunctionKey("m_keyPichCodeNumber", ActiveFunctionStyle.Nominal, "PICH Code Num", null, null, null, null);
            m_keyPichCodeNumber.SelectedDataParameter = (IIntParameter)_dataDictionary.NullCheck("PICH Code Number");

            // BinaryActive style pairs an integer code number with an On/Off state parameter,
            // using the two binary texts.
            m_keyMichCodeNumber = AddActiveFunctionKey("m_keyMichCodeNumber", ActiveFunctionStyle.BinaryActive, "MICH Code Num", null, null, "On", "Off");
            m_keyMichCodeNumber.SelectedDataParameter = (IIntParameter)_dataDictionary.NullCheck("MICH Code Number");
            m_keyMichCodeNumber.SelectedBooleanParameter = (IBooleanParameter)_dataDictionary.NullCheck("MICH Code Number State");
            
            // Binary style puts label2 on a second line. OnHspaEnableChanged later sets the
            // visibility of this key and the Code Number key.
            m_SymbolRateButton = AddActiveFunctionKey("m_SymbolRateButton", ActiveFunctionStyle.Binary, "S-CCPCH", "Symbol Rate", null, null, null);
            m_SymbolRateButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("S-CCPCH Sync Symbol Rate");

            m_CodeNumberButton = AddActiveFunctionKey("m_CodeNumberButton", ActiveFunctionStyle.Binary, "S-CCPCH", "Code Number", null, null, null);
            m_CodeNumberButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("S-CCPCH Sync Code Number");
            
            m_EvmMinByIQImbalanceButton = AddRotaryKey("m_EvmMinByIQImbalanceButton", RotaryStyle.Binary, "EVM Min", "IQ Imbalance", null);
            m_EvmMinByIQImbalanceButton.AddElement("On", "Off");
            m_EvmMinByIQImbalanceButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("EVM Min by IQ Imbalance");

            m_IQImbalanceFreqCompButton = AddRotaryKey("m_IQImbalanceFreqCompButton", RotaryStyle.Binary, ResourceCatalog.SoftpanelResources.IQImbalance, ResourceCatalog.SoftpanelResources.FreqComp, null);
            m_IQImbalanceFreqCompButton.AddElement(ResourceCatalog.SoftpanelResources.On, ResourceCatalog.SoftpanelResources.Off);
            m_IQImbalanceFreqCompButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("IQ Imbalance Freq Comp");

            // Visibility is taken once here from the EET license check; UpdateKeyStatusByLicense
            // re-evaluates only the EVM Min key.
            m_IQImbalanceFreqCompButton.Visible = DemodMeasUtil.WcdmaCommonUtil.CheckWcdmaEnhancedLicense(LogicalLicenseInterfaces.WCDMAType.EET);;

            m_CaptureBufferOffsetButton = AddActiveFunctionKey("m_CaptureBufferOffsetButton", ActiveFunctionStyle.Binary, "Capture Buffer", "Offset", null, null, null);
            m_CaptureBufferOffsetButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Capture Buffer Offset");

            // Start MEQ ===========================
            m_keyEqualizerMode = SoftKeyInfoFactory.CreateInstance(m_keyEqualizerMode);
            m_keyEqualizerMode.SetMultilineLabels(ResourceCatalog.SoftpanelResources.MEQ);
            var selectedParameter = _dataDictionary.SafeGet<IEnumParameter>("MEqualizer Mode");
            m_keyEqualizerMode.SelectedEnumParameter = selectedParameter;
            // HelpContext is set before BranchContext because the activation info is built from
            // the key's current HelpContext.
            m_keyEqualizerMode.HelpContext = 0x4336;
            m_keyEqualizerMode.BranchContext = new SoftPanelActivationInfo(typeof(MEqualizerModePanelInfo), m_keyEqualizerMode.HelpContext);
            // Shown only when IsMEQCapabilityAvailable accepts the platform database table.
            m_keyEqualizerMode.Visible = DemodMeasUtil.WcdmaCommonUtil.IsMEQCapabilityAvailable(_dataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase"));
            Add(m_keyEqualizerMode);
            // End MEQ =============================
            this.HelpContext = 0x42F7;
            // Help contexts are assigned only after every key field has been filled above; the
            // equalizer key received its context earlier.
            m_IQOffsetButton.HelpContext = 0x42C3;
            m_ActiveSetThresholdButton.HelpContext = 0x42C4;
            m_keyRrcFilter.HelpContext = 0x42DD;
            m_AlphaButton.HelpContext = 0x42C5;
            m_ChipRateButton.HelpContext = 0x42C6;
            m_keyDtxBurstDetect.HelpContext = 0x42C9;
            m_keyIfGain.HelpContext = 0x42F8;
            m_keyPichCodeNumber.HelpContext = 0x42CA;
            m_keyMichCodeNumber.HelpContext = 0x42CB;
            m_keyTimingEstimation.HelpContext = 0x42CC;
            m_keyMultiChannelEstimator.HelpContext = 0x42CD;
            m_keyFreqErrTolRange.HelpContext = 0x42CE;
            m_SymbolRateButton.HelpContext = 0x432F;
            m_CodeNumberButton.HelpContext = 0x4330;
            m_EvmMinByIQImbalanceButton.HelpContext = 0x4334;
            m_IQImbalanceFreqCompButton.HelpContext = 0x4337;
            m_CaptureBufferOffsetButton.HelpContext = 0x4335;
        }

        /// <summary>
        /// Creates an active-function key, applies name, style and first label, then fills only the
        /// texts the style uses. For example, Binary with "S-CCPCH"/"Symbol Rate" sets LabelText2,
        /// while BinaryActive uses the binary left and right texts instead. The key is added to the
        /// panel before it is returned.
        /// </summary>
        private IActiveFunctionSoftKeyInfo AddActiveFunctionKey(string name, ActiveFunctionStyle style, string label1, string label2, string supplemental, string binaryleft, string binaryright)
        {
            // The local is always null when passed, so only its declared type varies between
            // CreateInstance calls.
            IActiveFunctionSoftKeyInfo key = null;
            key = SoftKeyInfoFactory.CreateInstance(key);
            key.Name = name;
            key.ButtonStyle = style;
            key.LabelText1 = label1;
            // Nominal and any other unlisted style keep just LabelText1.
            switch (style)
            {
                case ActiveFunctionStyle.BinaryActive:
                case ActiveFunctionStyle.BinaryActiveParam:
                case ActiveFunctionStyle.BinaryActiveParamBigTxt:
                    key.BinaryLeftText = binaryleft;
                    key.BinaryRightText = binaryright;
                    break;
                case ActiveFunctionStyle.Binary:
                    key.LabelText2 = label2;
                    break;
                case ActiveFunctionStyle.BinaryBigTxt:
                    key.SupplementalText = supplemental;
                    break;
            }
            Add(key);
            return key;
        }

        /// <summary>
        /// Rotary counterpart of AddActiveFunctionKey. Binary and Off4ths take label2, BinaryBigTxt
        /// and Off3rds take the supplemental text, and any other style, such as Nominal for the RRC
        /// Filter key, shows only label1. Callers add the selectable elements after the key is
        /// returned.
        /// </summary>
        private IRotarySoftKeyInfo AddRotaryKey(string name, RotaryStyle style, string label1, string label2, string supplemental)
        {
            IRotarySoftKeyInfo key = null;
            key = SoftKeyInfoFactory.CreateInstance(key);
            key.Name = name;
            key.ButtonStyle = style;
            key.LabelText1 = label1;
            switch (style)
            {
                case RotaryStyle.Binary:
                case RotaryStyle.Off4ths:
                    key.LabelText2 = label2;
                    break;
                case RotaryStyle.BinaryBigTxt:
                case RotaryStyle.Off3rds:
                    key.SupplementalText = supplemental;
                    break;
            }
            Add(key);
            return key;
        }

        /// <summary>
        /// true gives "High Gain" and false gives "Low Gain". A null _ifGain leaves the readback
        /// unchanged.
        /// </summary>
        private void OnIfGainChnaged(object sender, EventArgs e)
        {
            if (_ifGain != null)
            {
                m_keyIfGain.Readback1 = _ifGain.Value ? "High Gain" : "Low Gain";
            }
        }

        /// <summary>
        /// The S-CCPCH keys show only when both flags are on. For example, HSDPA on with HSPA+ off
        /// gives false, and both keys are hidden.
        /// </summary>
        private void OnHspaEnableChanged(object sender, EventArgs e)
        {
            bool hsdpaEnable = _hsdpaEnable.Value;
            bool hspaPlusEnable = _hspaPlusEnable.Value;
            bool visibilityControl = hsdpaEnable && hspaPlusEnable;

            m_SymbolRateButton.Visible = visibilityControl;
            m_CodeNumberButton.Visible = visibilityControl;
        }

        /// <summary>
        /// Timing Estimation is selectable only while the multi-channel estimator is on; turning it
        /// off disables the key.
        /// </summary>
        private void OnMultiChannelEstimatorValueChanged(object sender, EventArgs e)
        {
            if (!_multiChannelEstimatorParameter.Value)
            {
                m_keyTimingEstimation.Enabled = false;
                return;
            }

            m_keyTimingEstimation.Enabled = true;
        }

        /// <summary>
        /// For a base device, Freq Err Tol Range is disabled and the PICH/MICH code-number keys are
        /// enabled; every other device gets the reverse.
        /// </summary>
        private void OnRadioDeviceChanged(object sender, EventArgs e)
        {
            if (IsBase())
            {
                m_keyFreqErrTolRange.Enabled = false;
                m_keyPichCodeNumber.Enabled = true;
                m_keyMichCodeNumber.Enabled = true;
                return;
            }

            m_keyFreqErrTolRange.Enabled = true;
            m_keyPichCodeNumber.Enabled = false;
            m_keyMichCodeNumber.Enabled = false;
        }

        /// <summary>
        /// The base connection runs first, then the license subscription is added; DisconnectEvents
        /// removes the same handler so it does not outlive the connection.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            DemodMeasUtil.WcdmaCommonUtil.SubscribeToLicenseHandler(WcdmaLicense_StateChanged);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            DemodMeasUtil.WcdmaCommonUtil.UnsubscribeFromLicenseHandler(WcdmaLicense_StateChanged);
        }

        /// <summary>
        /// Does not touch the key directly; it passes UpdateKeyStatusByLicense to
        /// ControlsHelper.SafeBeginInvoke with ParentControl, so the update is dispatched through
        /// the panel's parent control.
        /// </summary>
        private void WcdmaLicense_StateChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(UpdateKeyStatusByLicense));
        }

        /// <summary>
        /// Runs once from the constructor and again on each license change. The EVM_MIN license
        /// check alone decides whether the EVM Min IQ Imbalance key is visible.
        /// </summary>
        private void UpdateKeyStatusByLicense()
        {
            bool enhanced = DemodMeasUtil.WcdmaCommonUtil.CheckWcdmaEnhancedLicense(LogicalLicenseInterfaces.WCDMAType.EVM_MIN);
            m_EvmMinByIQImbalanceButton.Visible = enhanced;
        }

        /// <summary>
        /// Any RadioDevice value other than Base counts as not base.
        /// </summary>
        private bool IsBase()
        {
            return _radioDevice.Value.Equals(RadioDevice.Base);
        }
    }
}
