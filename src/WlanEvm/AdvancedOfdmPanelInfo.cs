/*
 * Builds the "Advanced" soft panel for WLAN OFDM demodulation settings. Each soft key is bound to
 * a parameter looked up by name in the data dictionary, and some keys branch to sub-panels. The
 * constructor caches the parameters it watches (InitDataObjects), creates and orders the keys
 * (InitializeSoftkeys), and then hooks the refresh handlers to ActiveContext. While events are
 * connected, AfterValueChanged on those cached parameters reruns the same handlers. The handlers
 * enable or disable keys according to the radio standard and rewrite supplemental and readback
 * texts. Which optional keys exist depends on the view container's name, the instrument product
 * family, and license flags in the platform database.
 */
using System;
using System.Collections;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.Vsa.SoftPanelInterface;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Vsa.WLAN;
using Agilent.SA.Vsa.MeasSetup;
using System.Windows.Forms;
using Agilent.SA.Application.Windows;
using Agilent.SA.Vsa;
using Agilent.SA.Dsp;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.LogicalLicenseInterfaces;
using Agilent.SA.Measurements.WLANMeasUtil;
using Keysight.SA.InstConfInterfaces;

namespace Agilent.SA.Measurements.WlanEvm
{
    /// <summary>
    /// Derives from SoftPanelInfo, which supplies _dataDictionary, Add, AddBlankKey and
    /// AddPageBreak, and the ConnectEvents/DisconnectEvents hooks overridden below.
    /// </summary>
    internal class AdvancedOfdmPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Active-function key that pairs the symbol time adjust value with its auto/manual
        /// boolean.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_SymbolTimeAdjustBtn;

        /// <summary>
        /// Short/Long selection key. OnRadioStdChanged enables it only when Utilities.Is11ag_OFDM
        /// is true for the current radio standard.
        /// </summary>
        protected IRotarySoftKeyInfo m_SyncTrainingSeqBtn;

        /// <summary>
        /// Branches to PilotTrackPanelInfo and has no parameter of its own on this panel.
        /// </summary>
        protected IBranchSoftKeyInfo m_PilotTrackBtn;

        /// <summary>
        /// Branches to EqTrainingTypePanelInfo. Its two supplemental lines are written by
        /// OnEqTrainingTypeChanged.
        /// </summary>
        protected IBranchSoftKeyInfo m_EqTrainingBtn;

        protected IRotarySoftKeyInfo m_IqNormalizeBtn;

        protected IRotarySoftKeyInfo m_IqCompensateBtn;

        /// <summary>
        /// Enabled by OnRadioStdChanged except for 802.11b and standards where Is11ag_OFDM is true.
        /// Its visibility copies the I/Q compensation key's visibility.
        /// </summary>
        protected IBranchSoftKeyInfo m_IqCompensateSelectionBtn;

        protected IRotarySoftKeyInfo m_SpecInvBtn;

        /// <summary>
        /// IF gain key. OnIfGainChanged writes its readback and its Auto flag from the three IF
        /// gain parameters.
        /// </summary>
        protected IAutoOneOfNSoftKeyInfo m_IFGainBtn;

        /// <summary>
        /// Shown and enabled only when the platform database reports PhaseNoiseOptAvail.
        /// UpdatePhaseReadback fills in its readback text.
        /// </summary>
        protected IOneOfNBranchSoftKeyInfo m_PhNoiseOptButton;

        /// <summary>
        /// Null on the WlanEvmViewContainer view; in that case a blank key takes its place in the
        /// layout.
        /// </summary>
        private IOneOfNMenuSoftKeyInfo _mimoMatrixTypeBtn;

        /// <summary>
        /// Null on the WlanEvmViewContainer view, like the matrix type key; a blank key fills its
        /// slot.
        /// </summary>
        private IRotarySoftKeyInfo _fftSemEnabledBtn;

        /// <summary>
        /// Taken from args[0] in the constructor. Only its Name is read, to decide whether the MIMO
        /// and FFT SEM keys are built.
        /// </summary>
        private WlanEvmViewContainer m_viewContainer;

        /// <summary>
        /// Enabled by OnRadioStdChanged for 11n, 11ac, 11ax and 11af, and disabled otherwise.
        /// OnFreqSyncChanged sets its supplemental text.
        /// </summary>
        private IBranchSoftKeyInfo m_FreqSyncBtn;

        /// <summary>
        /// Created only on the EXA11 product family and null otherwise, so every method that
        /// touches it checks for null first.
        /// </summary>
        private IBranchSoftKeyInfo m_UserSelectBtn;

        /// <summary>
        /// Built on every view, but added to the panel only when the 802.11ah license check passes.
        /// </summary>
        private IRotarySoftKeyInfo _useMcFilterBtn;

        /// <summary>
        /// OnRadioStdChanged enables this key, and the two that follow, only for 11ac and 11ax.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_EqSmoothingWindowBtn;

        protected IRotarySoftKeyInfo m_SymbolClockErrorCompensationBtn;

        protected IRotarySoftKeyInfo m_EqTrainingUsingLegacyLTFBtn;

        #region Data accessors
        /// <summary>
        /// Radio standard parameter. It drives every enabled/disabled decision in
        /// OnRadioStdChanged.
        /// </summary>
        private IEnumParameter _RadioStd;
        private IEnumParameter _EqTrainingType;
        /// <summary>
        /// Auto/manual flag for IF gain. The same name is bound to the IF gain key in
        /// InitializeSoftkeys.
        /// </summary>
        private IBooleanParameter _ifGainAutoMan;
        /// <summary>
        /// IF gain state. It selects which readback OnIfGainChanged shows.
        /// </summary>
        private IEnumParameter _ifGainState;
        private IRelativeAmplitudeParameter _ifGainValue;
        private IIntParameter _phNoiseOpt;
        /// <summary>
        /// Frequency sync mode, shown as the Freq Sync key's supplemental text.
        /// </summary>
        private IEnumParameter _FreqSync;
        private IEnumParameter _UserSelect;
        private IBooleanParameter _useMcFilter;
        #endregion

        public AdvancedOfdmPanelInfo(IDataDictionary dd, object[] args)
            : base(dd, args)
        {
            // The "as" cast yields null when args[0] is not a WlanEvmViewContainer, and
            // InitializeSoftkeys reads m_viewContainer.Name.
            m_viewContainer = args[0] as WlanEvmViewContainer;

            Name = "AdvancedOfdmPanelInfo";
            Title = "Advanced";
            HelpContext = 46356;

            // InitDataObjects runs before the handlers are attached because every handler below
            // reads these cached parameters. InitializeSoftkeys must also finish first, since the
            // handlers write to the keys.
            InitDataObjects();
            InitializeSoftkeys();

            //event receivers
            ActiveContext += OnRadioStdChanged;
            // OnEqTrainingTypeChanged is hooked only to ActiveContext and not to AfterValueChanged
            // in ConnectEvents, so the Eq Training text is refreshed only through ActiveContext.
            ActiveContext += OnEqTrainingTypeChanged;
            ActiveContext += OnIfGainChanged;
            ActiveContext += UpdatePhaseReadback;
            ActiveContext += OnFreqSyncChanged;
            ActiveContext += OnUserSelectChanged;
        }

        #region Softkeys
        /// <summary>
        /// Each key is created by passing its still-null field to SoftKeyInfoFactory.CreateInstance
        /// and is then configured. The sequence of Add calls at the end sets the order of the keys
        /// on the panel.
        /// </summary>
        private void InitializeSoftkeys()
        {
            m_SymbolTimeAdjustBtn = SoftKeyInfoFactory.CreateInstance(m_SymbolTimeAdjustBtn);
            m_SymbolTimeAdjustBtn.ButtonStyle = ActiveFunctionStyle.LabelLabeledValue;
            m_SymbolTimeAdjustBtn.SetMultilineLabels(SoftpanelResources.SymbolTimeAdjustAuto);
            m_SymbolTimeAdjustBtn.Position = 0;
            // The data parameter holds the adjust value. The boolean parameter below is the auto
            // flag that the Auto/Man binary text toggles.
            m_SymbolTimeAdjustBtn.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.SymbolTimeAdjust);
            m_SymbolTimeAdjustBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.SymbolTimeAdjustAuto);
            m_SymbolTimeAdjustBtn.BinaryLeftText = SoftpanelResources.Auto;
            m_SymbolTimeAdjustBtn.BinaryRightText = SoftpanelResources.Man;

            m_SyncTrainingSeqBtn = SoftKeyInfoFactory.CreateInstance(m_SyncTrainingSeqBtn);
            m_SyncTrainingSeqBtn.ButtonStyle = RotaryStyle.SelectionLabeledSelection;
            m_SyncTrainingSeqBtn.LabelText1 = "Sync";
            m_SyncTrainingSeqBtn.LabelText2 = "Training Seq";
            // The displayed text is paired with the SyncTraininType value written to the
            // SyncTrainingSeq parameter.
            m_SyncTrainingSeqBtn.AddElement("Short", SyncTraininType.ShortSyncSequence);
            m_SyncTrainingSeqBtn.AddElement("Long", SyncTraininType.LongSyncSequence);
            m_SyncTrainingSeqBtn.Name = "m_SyncTrainingSeqBtn";
            m_SyncTrainingSeqBtn.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.SyncTrainingSeq);
            m_SyncTrainingSeqBtn.Position = 2;
            m_SyncTrainingSeqBtn.Visible = true;
            m_SyncTrainingSeqBtn.HelpContext = 46358;
            // UserEnabled starts false. OnRadioStdChanged sets it to true on every run and then
            // chooses Enabled from the radio standard.
            m_SyncTrainingSeqBtn.UserEnabled = false;
            m_SyncTrainingSeqBtn.Enabled = true; //updated by OnRadioStdChanged()

            m_PilotTrackBtn = SoftKeyInfoFactory.CreateInstance(m_PilotTrackBtn);
            m_PilotTrackBtn.ButtonStyle = BranchStyle.Label;
            m_PilotTrackBtn.LabelText1 = "Pilot Track";
            m_PilotTrackBtn.BranchContext = new SoftPanelActivationInfo(typeof(PilotTrackPanelInfo));
            m_PilotTrackBtn.UserEnabled = true;
            m_PilotTrackBtn.Visible = true;
            m_PilotTrackBtn.HelpContext = 46359;

            m_EqTrainingBtn = SoftKeyInfoFactory.CreateInstance(m_EqTrainingBtn);
            m_EqTrainingBtn.Name = "m_EqTrainingBtn";
            m_EqTrainingBtn.ButtonStyle = BranchStyle.LabeledSupplemental;
            m_EqTrainingBtn.LabelText1 = "Eq Training";
            m_EqTrainingBtn.BranchContext = new SoftPanelActivationInfo(typeof(EqTrainingTypePanelInfo));
            m_EqTrainingBtn.ApplyProperties();
            m_EqTrainingBtn.HelpContext = 46363;

            // On/Off rotary key bound directly to the IQNormalize boolean parameter.
            m_IqNormalizeBtn = SoftKeyInfoFactory.CreateInstance(m_IqNormalizeBtn);
            m_IqNormalizeBtn.ButtonStyle = RotaryStyle.RotaryLabel;
            m_IqNormalizeBtn.Enabled = true;
            m_IqNormalizeBtn.LabelText1 = "IQ Normalize";
            m_IqNormalizeBtn.AddElement("On", true);
            m_IqNormalizeBtn.AddElement("Off", false);
            m_IqNormalizeBtn.Name = "m_IqNormalizeBtn";
            m_IqNormalizeBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IQNormalize);
            m_IqNormalizeBtn.UserEnabled = true;
            m_IqNormalizeBtn.Visible = true;
            m_IqNormalizeBtn.HelpContext = 46364;

            m_IqCompensateBtn = SoftKeyInfoFactory.CreateInstance(m_IqCompensateBtn);
            m_IqCompensateBtn.ButtonStyle = RotaryStyle.LabelLabelSelection;
            m_IqCompensateBtn.Enabled = true;
            m_IqCompensateBtn.LabelText1 = "I/Q";
            m_IqCompensateBtn.LabelText2 = "Compensation";
            m_IqCompensateBtn.AddElement("On", true);
            m_IqCompensateBtn.AddElement("Off", false);
            m_IqCompensateBtn.Name = "m_IqCompensateBtn";
            m_IqCompensateBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IQCompensation);
            // Within this class both flags stay false. A press on the disabled key is routed
            // through DisabledClick to IqCompensateBtnDisabledClick.
            m_IqCompensateBtn.UserEnabled = false;
            m_IqCompensateBtn.Enabled = false;
            m_IqCompensateBtn.HelpContext = 46365;

            // The four license flags are evaluated left to right and stop at the first true one.
            // Any entry that is reached must hold a bool, because unboxing a missing entry's null
            // throws.
            Hashtable pldb = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            m_IqCompensateBtn.Visible = (bool)pldb["WLAN11nLicense"] || (bool)pldb["WLAN11ahLicense"] || (bool)pldb["WLAN11axLicense"] || (bool)pldb["WLAN11afLicense"];

            m_IqCompensateSelectionBtn = SoftKeyInfoFactory.CreateInstance(m_IqCompensateSelectionBtn);
            m_IqCompensateSelectionBtn.ButtonStyle = BranchStyle.Supplemental;
            m_IqCompensateSelectionBtn.LabelText1 = "Explicit  IQ";
            m_IqCompensateSelectionBtn.LabelText2 = "Compensation";
            m_IqCompensateSelectionBtn.BranchContext = new SoftPanelActivationInfo(typeof(ExplicitIqCompensationPanelInfo));
            m_IqCompensateSelectionBtn.UserEnabled = false;
            // Reads m_IqCompensateBtn.Visible, so this line must stay after the visibility
            // assignment above.
            m_IqCompensateSelectionBtn.Visible = m_IqCompensateBtn.Visible;
            m_IqCompensateSelectionBtn.HelpContext = 46359;

            m_SpecInvBtn = SoftKeyInfoFactory.CreateInstance(m_SpecInvBtn);
            m_SpecInvBtn.ButtonStyle = RotaryStyle.LabeledSelection;
            m_SpecInvBtn.LabelText1 = "Spectrum";
            m_SpecInvBtn.AddElement("Normal", SpectrumType.Normal);
            m_SpecInvBtn.AddElement("Invert", SpectrumType.Inverted);
            m_SpecInvBtn.Name = "m_SpecInvBtn";
            // Normal/Invert choice written to the MirrorFreq enum parameter.
            m_SpecInvBtn.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.MirrorFreq);
            m_SpecInvBtn.Visible = true;
            m_SpecInvBtn.HelpContext = 46369;

            m_IFGainBtn = SoftKeyInfoFactory.CreateInstance(m_IFGainBtn);
            m_IFGainBtn.LabelText1 = (ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.IfGain));
            m_IFGainBtn.Position = 0;
            // Shown only when IoUtils.IFGainIsAvailable is true. Its branch opens IFGainPanelInfo.
            m_IFGainBtn.KeyState = SoftKeyStates.Expanded;
            m_IFGainBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            m_IFGainBtn.Visible = IoUtils.IFGainIsAvailable;
            m_IFGainBtn.BranchContext = new SoftPanelActivationInfo(typeof(IFGainPanelInfo));
            m_IFGainBtn.HelpContext = 46366;

            // Only do the MIMO and FFT SEM features for regular WLAN. Not WLAN EVM (spinoff option with no radio control)
            if (m_viewContainer.Name != "WlanEvmViewContainer")
            {
                // Offers Direct Mapping, Fourier and Auto Detect for the MimoMatrixType parameter.
                _mimoMatrixTypeBtn = SoftKeyInfoFactory.CreateInstance(_mimoMatrixTypeBtn);
                _mimoMatrixTypeBtn.ButtonStyle = OneOfNBranchStyle.Label;
                _mimoMatrixTypeBtn.LabelText1 = "Matrix Type";
                _mimoMatrixTypeBtn.Add(MimoMatrixType.DirectMapping, "Direct Mapping");
                _mimoMatrixTypeBtn.Add(MimoMatrixType.Fourier, "Fourier");
                _mimoMatrixTypeBtn.Add(MimoMatrixType.AutoDetect, "Auto Detect");
                _mimoMatrixTypeBtn.Name = "_mimoMatrixTypeBtn";
                _mimoMatrixTypeBtn.Param = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.MimoMatrixType);
                _mimoMatrixTypeBtn.Position = 2;
                _mimoMatrixTypeBtn.Visible = true;
                _mimoMatrixTypeBtn.HelpContext = 58034;
                _mimoMatrixTypeBtn.UserEnabled = false;
                _mimoMatrixTypeBtn.Enabled = true;

                // On/Off key for the EnableFftSem parameter, placed at position 4.
                _fftSemEnabledBtn = SoftKeyInfoFactory.CreateInstance(_fftSemEnabledBtn);
                _fftSemEnabledBtn.ButtonStyle = RotaryStyle.LabelLabelSelection;
                _fftSemEnabledBtn.LabelText1 = "FFT SEM";
                _fftSemEnabledBtn.LabelText2 = "Enable";
                _fftSemEnabledBtn.AddElement("On", true);
                _fftSemEnabledBtn.AddElement("Off", false);
                _fftSemEnabledBtn.Name = "_fftSemEnabledBtn";
                _fftSemEnabledBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.EnableFftSem);
                _fftSemEnabledBtn.Position = 4;
                _fftSemEnabledBtn.Visible = true;
                _fftSemEnabledBtn.HelpContext = 58065;
                _fftSemEnabledBtn.UserEnabled = false;
                _fftSemEnabledBtn.Enabled = true;
            }
            else
            {
                // WlanEvmViewContainer is for eVSA10 radio control.
                // We don't want MIMO or FFT SEM features for EVM measurements.
                _mimoMatrixTypeBtn = null;
                // Leaving both fields null makes the Add sequence below insert blank keys in their
                // slots.
                _fftSemEnabledBtn = null;
            }

            m_PhNoiseOptButton = SoftKeyInfoFactory.CreateInstance(m_PhNoiseOptButton);
            m_PhNoiseOptButton.ButtonStyle = OneOfNBranchStyle.Label;
            m_PhNoiseOptButton.HelpContext = 46439;
            m_PhNoiseOptButton.LabelText1 = SoftpanelResources.PhNoiseOptTitle;
            m_PhNoiseOptButton.Name = "m_PhNoiseOptButton";
            // The five help context values are passed as activation arguments to
            // PhNoiseOptPanelInfo.
            m_PhNoiseOptButton.BranchContext = new SoftPanelActivationInfo(typeof(PhNoiseOptPanelInfo),
                    new Object[] { 46439, 46439, 46439, 46439, 46439 });
            m_PhNoiseOptButton.UserEnabled = true;
            Hashtable pldb1 = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // This one flag sets both Enabled and Visible, so the key is either fully usable or
            // hidden.
            bool phaseNoiseOptAvail = pldb1.SafeGet<bool>("PhaseNoiseOptAvail");
            m_PhNoiseOptButton.Enabled = phaseNoiseOptAvail;
            m_PhNoiseOptButton.Visible = phaseNoiseOptAvail;

            m_FreqSyncBtn = SoftKeyInfoFactory.CreateInstance(m_FreqSyncBtn);
            m_FreqSyncBtn.Name = "m_FreqSyncBtn";
            m_FreqSyncBtn.ButtonStyle = BranchStyle.LabelSupplemental;
            m_FreqSyncBtn.LabelText1 = "Freq Sync";
            m_FreqSyncBtn.BranchContext = new SoftPanelActivationInfo(typeof(FreqSyncPanelInfo));
            m_FreqSyncBtn.ApplyProperties();
            m_FreqSyncBtn.HelpContext = 46459;

            // Only the EXA11 product family gets the Select User Field key. It branches to
            // UserSelectPanelInfo.
            if (LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.EXA11)
            {
                m_UserSelectBtn = SoftKeyInfoFactory.CreateInstance(m_UserSelectBtn);
                m_UserSelectBtn.Name = "m_UserSelectBtn";
                m_UserSelectBtn.ButtonStyle = BranchStyle.BranchingLabeledValue;
                m_UserSelectBtn.LabelText1 = "Select User";
                m_UserSelectBtn.LabelText2 = "Field";
                m_UserSelectBtn.BranchContext = new SoftPanelActivationInfo(typeof(UserSelectPanelInfo));
                m_UserSelectBtn.ApplyProperties();
                m_UserSelectBtn.HelpContext = 46458;
            }
            else
            {
                m_UserSelectBtn = null;
            }

            // Multi-carrier filter on/off key bound to UseMultiCarrierFilter. Whether it appears
            // is decided in the Add sequence.
            _useMcFilterBtn = SoftKeyInfoFactory.CreateInstance(_useMcFilterBtn);
            _useMcFilterBtn.ButtonStyle = RotaryStyle.LabelLabelSelection;
            _useMcFilterBtn.Enabled = true;
            _useMcFilterBtn.HelpContext = 46464;
            _useMcFilterBtn.LabelText1 = "Multi-Carrier";
            _useMcFilterBtn.LabelText2 = "Filter";
            _useMcFilterBtn.AddElement("On", true);
            _useMcFilterBtn.AddElement("Off", false);
            _useMcFilterBtn.Name = "_useMcFilterBtn";
            _useMcFilterBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("UseMultiCarrierFilter");
            _useMcFilterBtn.UserEnabled = false;
            _useMcFilterBtn.Visible = true;

            m_EqSmoothingWindowBtn = SoftKeyInfoFactory.CreateInstance(m_EqSmoothingWindowBtn);
            m_EqSmoothingWindowBtn.ButtonStyle = ActiveFunctionStyle.LabeledValue;
            m_EqSmoothingWindowBtn.SetMultilineLabels(SoftpanelResources.EqSmoothingWindow);
            // The smoothing window length is the value. SmoothEqFilterState is the On/Off state
            // shown by the binary text.
            m_EqSmoothingWindowBtn.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.SmoothEqFiltLen);
            m_EqSmoothingWindowBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.SmoothEqFilterState);
            m_EqSmoothingWindowBtn.BinaryLeftText = SoftpanelResources.On;
            m_EqSmoothingWindowBtn.BinaryRightText = SoftpanelResources.Off;
            m_EqSmoothingWindowBtn.UserEnabled = true;
            m_EqSmoothingWindowBtn.Visible = true;
            m_EqSmoothingWindowBtn.HelpContext = 46364;

            m_SymbolClockErrorCompensationBtn = SoftKeyInfoFactory.CreateInstance(m_SymbolClockErrorCompensationBtn);
            m_SymbolClockErrorCompensationBtn.ButtonStyle = RotaryStyle.LabelLabelSelection;
            m_SymbolClockErrorCompensationBtn.Enabled = true;
            m_SymbolClockErrorCompensationBtn.SetMultilineLabels(SoftpanelResources.SymbolClockErrorCompensation);
            m_SymbolClockErrorCompensationBtn.AddElement("On", true);
            m_SymbolClockErrorCompensationBtn.AddElement("Off", false);
            m_SymbolClockErrorCompensationBtn.Name = "m_SymbolClockErrorCompensationBtn";
            // On/Off key for symbol clock error compensation, bound to SymClkErrCompState.
            m_SymbolClockErrorCompensationBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.SymClkErrCompState);
            m_SymbolClockErrorCompensationBtn.UserEnabled = true;
            m_SymbolClockErrorCompensationBtn.Visible = true;
            m_SymbolClockErrorCompensationBtn.HelpContext = 46364;

            m_EqTrainingUsingLegacyLTFBtn = SoftKeyInfoFactory.CreateInstance(m_EqTrainingUsingLegacyLTFBtn);
            m_EqTrainingUsingLegacyLTFBtn.ButtonStyle = RotaryStyle.RotaryLabel;
            m_EqTrainingUsingLegacyLTFBtn.Enabled = true;
            m_EqTrainingUsingLegacyLTFBtn.SetMultilineLabels(SoftpanelResources.EqTrainingUsingLegacyLTF);
            m_EqTrainingUsingLegacyLTFBtn.AddElement("On", true);
            m_EqTrainingUsingLegacyLTFBtn.AddElement("Off", false);
            m_EqTrainingUsingLegacyLTFBtn.Name = "m_EqTrainingUsingLegacyLTFBtn";
            // Bound to the "fofdmEqUseLLtf" boolean parameter by literal name.
            m_EqTrainingUsingLegacyLTFBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("fofdmEqUseLLtf");
            m_EqTrainingUsingLegacyLTFBtn.UserEnabled = true;
            m_EqTrainingUsingLegacyLTFBtn.Visible = true;
            m_EqTrainingUsingLegacyLTFBtn.HelpContext = 46364;

            // The order of these calls is the order on the panel.
            Add(m_SymbolTimeAdjustBtn);
            Add(m_SyncTrainingSeqBtn);
            Add(m_PilotTrackBtn);
            Add(m_EqTrainingBtn);
            Add(m_IqCompensateBtn);
            Add(m_IqCompensateSelectionBtn);
            Add(m_IqNormalizeBtn);
            Add(m_IFGainBtn);
            Add(m_SpecInvBtn);
            // When the 802.11ah license check fails, no blank key replaces this one, so every
            // later key moves up one slot.
            if (WLANMeasUtilities.CheckWLANLicense(WLANType.WLAN80211ah))
            {
                Add(_useMcFilterBtn);
            }

            if(this._mimoMatrixTypeBtn != null)
            {
                Add(_mimoMatrixTypeBtn);
            }
            else
            {
                // A blank key holds the matrix type slot, so Phase Noise Opt and the keys after it
                // keep their place on the WlanEvmViewContainer view.
                AddBlankKey();
            }

            Add(m_PhNoiseOptButton);

            if(this._fftSemEnabledBtn != null)
            {
                Add(_fftSemEnabledBtn);
            }
            else
            {
                // Blank key in the FFT SEM slot, for the same layout reason as the matrix type
                // slot.
                AddBlankKey();
            }

            Add(m_FreqSyncBtn);
            Add(m_EqSmoothingWindowBtn);
            Add(m_SymbolClockErrorCompensationBtn);
            Add(m_EqTrainingUsingLegacyLTFBtn);
            // The Select User key goes after a page break, onto a page of its own, and only on
            // EXA11.
            if (m_UserSelectBtn != null)
            {
                AddPageBreak();
                Add(m_UserSelectBtn);
            }
        }
        #endregion

        /// <summary>
        /// Caches parameters the handlers need. Some are looked up through NameStrings constants
        /// and others by literal names, which must match the names registered in the data
        /// dictionary.
        /// </summary>
        private void InitDataObjects()
        {
            _RadioStd = _dataDictionary.SafeGet<IEnumParameter>("WLANRadioStd");
            _EqTrainingType = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.EqTraining);
            _ifGainAutoMan = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            _ifGainState = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.IfGainLevel);
            _ifGainValue = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.IfGainValue);
            // UpdatePhaseReadback looks up this same name again instead of reading this field.
            _phNoiseOpt = _dataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
            _FreqSync = _dataDictionary.SafeGet<IEnumParameter>("ofdm11acFreqSync");
            _UserSelect = _dataDictionary.SafeGet<IEnumParameter>("ofdm11acUserSel");

            _useMcFilter = _dataDictionary.SafeGet<IBooleanParameter>("UseMultiCarrierFilter");
        }

        /// <summary>
        /// Every AfterValueChanged subscription here has a matching removal in DisconnectEvents.
        /// Any subscription added later needs both sides, or handlers pile up across connect
        /// cycles.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            _RadioStd.AfterValueChanged += OnRadioStdChanged;
            // Changing any of the three IF gain parameters reruns OnIfGainChanged, which refreshes
            // both the readback and the Auto flag.
            _ifGainAutoMan.AfterValueChanged += OnIfGainChanged;
            _ifGainState.AfterValueChanged += OnIfGainChanged;
            _ifGainValue.AfterValueChanged += OnIfGainChanged;
            _phNoiseOpt.AfterValueChanged += UpdatePhaseReadback;
            _FreqSync.AfterValueChanged += OnFreqSyncChanged;
            _UserSelect.AfterValueChanged += OnUserSelectChanged;

            // Presses on these two keys while they are disabled are routed to handlers that post
            // the matching parameter's disabled message.
            m_SyncTrainingSeqBtn.DisabledClick += SyncTrainingSeqBtnDisabledClick;
            m_IqCompensateBtn.DisabledClick += IqCompensateBtnDisabledClick;
        }

        /// <summary>
        /// Removes exactly the subscriptions made in ConnectEvents, in the same grouping.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _RadioStd.AfterValueChanged -= OnRadioStdChanged;
            _ifGainAutoMan.AfterValueChanged -= OnIfGainChanged;
            _ifGainState.AfterValueChanged -= OnIfGainChanged;
            _ifGainValue.AfterValueChanged -= OnIfGainChanged;
            _phNoiseOpt.AfterValueChanged -= UpdatePhaseReadback;
            _FreqSync.AfterValueChanged -= OnFreqSyncChanged;
            _UserSelect.AfterValueChanged -= OnUserSelectChanged;

            m_SyncTrainingSeqBtn.DisabledClick -= SyncTrainingSeqBtnDisabledClick;
            m_IqCompensateBtn.DisabledClick -= IqCompensateBtnDisabledClick;
        }

        /// <summary>
        /// Fetches the message service on each click. If none is registered, the click does
        /// nothing. The parameter is looked up by name again rather than taken from a cached field.
        /// </summary>
        private void SyncTrainingSeqBtnDisabledClick(object sender, EventArgs e)
        {
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            if (messageService != null)
            {
                messageService.PostAdvisoryMsg(_dataDictionary.SafeGet<IEnumParameter>(NameStrings.SyncTrainingSeq).DisabledErrorMessage);
            }
        }

        /// <summary>
        /// Same pattern as the sync training handler, but it posts the IQCompensation parameter's
        /// DisabledErrorMessage.
        /// </summary>
        private void IqCompensateBtnDisabledClick(object sender, EventArgs e)
        {
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            if (messageService != null)
            {
                messageService.PostAdvisoryMsg(_dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IQCompensation).DisabledErrorMessage);
            }
        }

        #region Event receivers
        /// <summary>
        /// Recomputes the enabled state of the keys that depend on the standard. For a standard
        /// where Is11ac is true and Is11ag_OFDM is false, sync training is disabled while Freq
        /// Sync, Select User, smoothing window, symbol clock compensation, legacy LTF training and
        /// explicit I/Q compensation are all enabled.
        /// </summary>
        protected void OnRadioStdChanged(object sender, EventArgs e)
        {
            // Forced true on every run, so after the first run Enabled alone decides whether the
            // sync training key is usable.
            m_SyncTrainingSeqBtn.UserEnabled = true;
            if (Utilities.Is11ag_OFDM(_RadioStd) == true)
            {
                m_SyncTrainingSeqBtn.Enabled = true;
            }
            else
            {
                m_SyncTrainingSeqBtn.Enabled = false;
            }

            // Select User exists only on EXA11, so it is null-checked in both branches.
            if (Utilities.Is11n(_RadioStd) || Utilities.Is11ac(_RadioStd) || Utilities.Is11ax(_RadioStd) || Utilities.Is11af(_RadioStd))
            {
                m_FreqSyncBtn.Enabled = true;
                if (m_UserSelectBtn != null)
                {
                    m_UserSelectBtn.Enabled = true;
                }
            }
            else
            {
                m_FreqSyncBtn.Enabled = false;
                if (m_UserSelectBtn != null)
                {
                    m_UserSelectBtn.Enabled = false;
                }
            }

            // These three keys always share one enabled state.
            if (Utilities.Is11ac(_RadioStd) || Utilities.Is11ax(_RadioStd))
            {
                m_EqSmoothingWindowBtn.Enabled = true;
                m_SymbolClockErrorCompensationBtn.Enabled = true;
                m_EqTrainingUsingLegacyLTFBtn.Enabled = true;
            }
            else
            {
                m_EqSmoothingWindowBtn.Enabled = false;
                m_SymbolClockErrorCompensationBtn.Enabled = false;
                m_EqTrainingUsingLegacyLTFBtn.Enabled = false;
            }

            // The raw value is cast to WLANRadioStandard to test for 802.11b directly. That test
            // is combined with the 11a/g OFDM helper check.
            if ((WLANRadioStandard)_RadioStd.Value == WLANRadioStandard.WLAN80211b || Utilities.Is11ag_OFDM(_RadioStd))
            {
                m_IqCompensateSelectionBtn.Enabled = false;
            }
            else
            {
                m_IqCompensateSelectionBtn.Enabled = true;
            }
        }

        /// <summary>
        /// Writes the two supplemental lines from the equalizer training type. Any unrecognized
        /// value shows the same text as ChanEstSeqOnly.
        /// </summary>
        protected void OnEqTrainingTypeChanged(object sender, EventArgs e)
        {
            switch ((EqTraininType)_EqTrainingType.Value)
            {
                case EqTraininType.ChanEstSeqOnly:
                    m_EqTrainingBtn.SupplementalText = "Channel Est";
                    m_EqTrainingBtn.SupplementalText2 = "Seq Only";
                    break;
                case EqTraininType.ChanEstSeqAndData:
                    m_EqTrainingBtn.SupplementalText = "Channel Est";
                    m_EqTrainingBtn.SupplementalText2 = "Seq && Data";
                    break;
                default:
                    m_EqTrainingBtn.SupplementalText = "Channel Est";
                    m_EqTrainingBtn.SupplementalText2 = "Seq Only";
                    break;
            }
        }

        /// <summary>
        /// AutoGain shows the formatted gain value, while HighGain and LowGain show fixed text. Any
        /// other state leaves the previous readback unchanged. The Auto flag then follows the
        /// auto/man boolean on its own, whatever the state.
        /// </summary>
        private void OnIfGainChanged(object sender, EventArgs e)
        {
            if ((IfGainState)_ifGainState.Value == IfGainState.AutoGain)
                m_IFGainBtn.Readback1 = _ifGainValue.FormattedValue;
            else
                if ((IfGainState)_ifGainState.Value == IfGainState.HighGain)
                    m_IFGainBtn.Readback1 = "High Gain";
                else
                    if ((IfGainState)_ifGainState.Value == IfGainState.LowGain)
                        m_IFGainBtn.Readback1 = "Low Gain";

            if (_ifGainAutoMan.Value)
            {
                m_IFGainBtn.Auto = true;
            }
            else
            {
                m_IFGainBtn.Auto = false;
            }
        }

        /// <summary>
        /// Values are compared as ints. PreamblePilot and any unrecognized value share the
        /// "Preamble &amp;&amp; Pilot" text, even though the default label sits in the middle of
        /// the switch.
        /// </summary>
        protected void OnFreqSyncChanged(object sender, EventArgs e)
        {
            switch ((int)(AcFreqSync)_FreqSync.Value)
            {
                case ((int)AcFreqSync.PreambleOnly):
                    m_FreqSyncBtn.SupplementalText = "Preamble";
                    break;
                case ((int)AcFreqSync.PreamblePilot):
                default:
                    m_FreqSyncBtn.SupplementalText = "Preamble && Pilot";
                    break;
                case ((int)AcFreqSync.PreamblePilotData):
                    m_FreqSyncBtn.SupplementalText = "Pre., Pilot && Data";
                    break;
            }
        }

        /// <summary>
        /// ActiveContext and AfterValueChanged still call this handler off EXA11, so it returns
        /// early when the key was never created.
        /// </summary>
        protected void OnUserSelectChanged(object sender, EventArgs e)
        {
            if (m_UserSelectBtn == null)
            {
                return;
            }
            switch ((int)(AcUserSel)_UserSelect.Value)
            {
                case ((int)AcUserSel.SingleUser):
                    m_UserSelectBtn.SupplementalText = "Single User";
                    break;
                case ((int)AcUserSel.MultiUser):
                    m_UserSelectBtn.SupplementalText = "Multi User";
                    break;
                // SigField and any unrecognized value both show "SIG Field".
                case ((int)AcUserSel.SigField):
                default:
                    m_UserSelectBtn.SupplementalText = "SIG Field";
                    break;
            }
        }

        /// <summary>
        /// Maps the integer option to readback text. The values 2 and 3 select wide offset and fast
        /// tuning, while 1 and any other value fall to close-in; for example, 0 or 7 both display
        /// the close-in text.
        /// </summary>
        private void UpdatePhaseReadback(object sender, EventArgs args)
        {
            string text;
            IIntParameter phNoiseOptParam = _dataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
            switch (phNoiseOptParam.Value)
            {
                case 1:
                default:
                    text = SoftpanelResources.PhNoiseOpt_CloseIn;
                    break;

                case 2:
                    text = SoftpanelResources.PhNoiseOpt_WideOffset;
                    break;

                case 3:
                    text = SoftpanelResources.PhNoiseOpt_FastTuning;
                    break;
            }
            m_PhNoiseOptButton.Readback1 = text;
        }

        #endregion
    }
}
