/*
 * Builds the Mode Setup soft panel, a set of softkeys that open sub-panels for radio standard, EMC
 * standard, CISPR presets, noise reduction, global settings and legacy compatibility, plus a
 * toggle for non-standard measurements and a Restore Mode Defaults action. The constructor creates
 * every key, then binds the keys to data-dictionary parameters and platform capabilities (hiding
 * or disabling those whose parameter or license is absent), and only then adds them to the panel
 * in page order. ConnectEvents and DisconnectEvents subscribe and unsubscribe the noise-reduction
 * label refresh and the restore-defaults click, sharing the availability flag and parameter
 * references that BindData and ConnectEvents leave behind.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SAPhysics;
using Keysight.SA.Data;
using DataDictionarySA = Agilent.SA.InstInterfaces.IDataDictionary;
using ImmediateActionSoftKeyInfo = Agilent.SA.Application.ImmediateActionSoftKeyInfo;
using MethodInvoker=System.Windows.Forms.MethodInvoker;
using OneOfNMenuInfo=Agilent.SA.Application.OneOfNMenuInfo;
using OneOfNSelectionSoftKeyInfo=Agilent.SA.Application.OneOfNSelectionSoftKeyInfo;
using SimpleSubPanelSoftKeyInfo=Agilent.SA.Application.SimpleSubPanelSoftKeyInfo;
using SoftKeyInfo=Agilent.SA.Application.SoftKeyInfo;
using SoftPanelInfo=Agilent.SA.Application.SoftPanelInfo;
using SpaceStateManager=Agilent.SA.Application.SpaceStateManager;
using Agilent.SA.Utils.Extensions;

namespace Agilent.SA.Measurements
{
    public class SAModeSetupPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Noise floor reduction counts as licensed when any one of these feature names is
        /// licensed.
        /// </summary>
        string[] NoiseReducLicList = { "NoiseFloorExtension", "PhaseNoiseCompensation" };

        private bool m_hasLicenseForNoiseFloorReduction;
        /// <summary>
        /// Set by BindData; ConnectEvents and DisconnectEvents read it to decide whether to touch
        /// the noise-correction parameters at all.
        /// </summary>
        private bool m_noiseFloorReductionAvailable;
        /// <summary>
        /// Each handler is created once, so the same delegate instance is used for both subscribing
        /// and unsubscribing.
        /// </summary>
        private EventHandler m_nfeChanged;
        private EventHandler m_OnRestoreModeDefBtnClickHandler;

        public SAModeSetupPanelInfo(DataDictionarySA data, Object[] args)
            : base(data, args)
        {
            m_nfeChanged = OnNoiseFloorReductionChanged;
            m_OnRestoreModeDefBtnClickHandler = OnRestoreModeDefBtnClick;

            // Keys must exist before BindData sets their visibility and data, and must be bound
            // before AddKeys places them on the panel.
            InitializeComponent();
            CreateKeys();
            BindData(data);
            AddKeys();
        }

        private void BindData(IDataDictionary state)
        {
            // Read through _dataDictionary while the checks below read the state argument; a
            // missing or non-enum entry hides the key.
            IEnumParameter rsParam = _dataDictionary[Names.RadioStandard] as IEnumParameter;

            if( rsParam != null ) // allows for partial init with subpanel activation
            {
                RadioStdButton.ButtonData = rsParam;
                // The readback shows the display name of the current radio standard at bind time.
                RadioStdButton.Readback1 = EnumUtils.GetGuiName((RadioStandard)rsParam.Value);
                RadioStdButton.Enabled = true;
                RadioStdButton.Visible = true;
            }
            else
            {
                RadioStdButton.Enabled = false;
                RadioStdButton.Visible = false;
            }


            IEnumParameter eNonStdMeas = state[Names.EnableNonStdMeasurements] as IEnumParameter;

            if (eNonStdMeas != null)
            {
                EnableNonStdMeasButton.SelectedEnumParameter = eNonStdMeas;
                // With no parameter, the key stays on the panel but is disabled and hidden.
                EnableNonStdMeasButton.AddElement(eNonStdMeas);            	
                EnableNonStdMeasButton.Enabled = true;             
                EnableNonStdMeasButton.Visible = true;            	
            }
            else
            {
                EnableNonStdMeasButton.Enabled = false;
                EnableNonStdMeasButton.Visible = false;
            }


            //
            //EMC stuffs
            //

            Hashtable pdb = state.SafeGet<Hashtable>("PlatformDatabase");
            // The platform database must hold a boolean under this key, since the unboxing cast
            // fails on a missing or non-boolean entry.
            bool isEMCSupportAvail = (bool)pdb["EMCSupportAvail"];

            IEnumParameter emcStdState = state.SafeGet<IEnumParameter>(Names.EmcStandard);
            // Assigned even when the EMC standard parameter is absent, in which case the key
            // receives null.
            EmcStandardButton.SelectedEnumParameter = emcStdState;

            // Only visibility follows platform EMC support; these two keys stay user-enabled as
            // created.
            EmcStandardButton.Visible = isEMCSupportAvail;
            CisprPresetButton.Visible = isEMCSupportAvail;


            //
            //Noise reduction for DANL
            //
            IOnOffParameter stateNoiseCorrect = null;


            // Noise floor reduction is licensed as Noise Floor Extension (NFE) or Phase Noise Compensation (PNC);
            // if either of these two is available, the softkey should be available
            if (LicenseUtil.IsAnyFeatureLicensed(NoiseReducLicList))
            {
                // The flag starts false and is only ever set here, so an unlicensed instrument
                // leaves it false.
                m_hasLicenseForNoiseFloorReduction = true;
            }
            // Checked with Contains first so that a missing entry leaves the parameter null
            // instead of reading an absent key.
            if (state.Contains("NoiseCorrections"))
            {
                stateNoiseCorrect = state["NoiseCorrections"] as IOnOffParameter;
            }


            // Both a license and a NoiseCorrections on/off parameter are required; either one
            // alone hides and disables the key.
            if (m_hasLicenseForNoiseFloorReduction && (stateNoiseCorrect != null))
            {
                NoiseReducButton.Enabled = true;
                NoiseReducButton.Visible = true;
                m_noiseFloorReductionAvailable = true;
            }
            else
            {
                NoiseReducButton.Enabled = false;
                NoiseReducButton.Visible = false;
                m_noiseFloorReductionAvailable = false;
            }
        }

        public IOneOfNBranchSoftKeyInfo RadioStdButton { get { return _radioStdButton; } }
        public IRotarySoftKeyInfo EnableNonStdMeasButton { get { return _enableNonStdMeasButton; } }
        public IOneOfNBranchSoftKeyInfo EmcStandardButton { get { return _emcStandard; } }
        public IBranchSoftKeyInfo CisprPresetButton { get { return _cisprPreset; } }

        private IBranchSoftKeyInfo NoiseReducButton { get { return _noiseReduc; } }


        /// <summary>
        /// HelpContext 4001 is the panel-level help topic, separate from the per-key contexts set
        /// in the Create methods.
        /// </summary>
        private void InitializeComponent()
        {
            Title = SoftpanelResources.ModeSetupTitle;
            Name = "SAModeSetupPanelInfo"; // for CCL name
            HelpContext = 4001; // Default help context is topic 'Mode Setup Parameter Help'
        }

        /// <summary>
        /// Runs after construction, so m_noiseFloorReductionAvailable already reflects BindData.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            if (m_noiseFloorReductionAvailable)
            {
                // Fetched here rather than in BindData, and cleared again in DisconnectEvents so
                // the panel holds no parameter references while disconnected.
                m_noiseFloorExtensionOnOff = _dataDictionary.SafeGet("NoiseCorrections") as IOnOffParameter;
                m_nfeGui = _dataDictionary["NoiseCorrectionsGui"] as IEnumParameter;
                // Only one source is watched: the GUI enum parameter wins when present, otherwise
                // the on/off parameter; DisconnectEvents and UpdateNoiseReductionLabel apply the
                // same preference.
                if (m_nfeGui != null)
                {
                    m_nfeGui.AfterValueChanged += m_nfeChanged;
                }
                else  if (m_noiseFloorExtensionOnOff != null)
                {
                    m_noiseFloorExtensionOnOff.AfterValueChanged += m_nfeChanged;
                }
                // Shows the current value immediately instead of waiting for the first change
                // event.
                UpdateNoiseReductionLabel();
            }

            m_restoreModeDefaultsBtn.Click += m_OnRestoreModeDefBtnClickHandler;
        }

        /// <summary>
        /// Must unsubscribe before the references are cleared below, otherwise the handler could
        /// not be detached from the parameter.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            if (m_noiseFloorReductionAvailable)
            {
                if( m_nfeGui != null )
                {
                    m_nfeGui.AfterValueChanged -= m_nfeChanged;
                }
                else if (m_noiseFloorExtensionOnOff != null)
                {
                    m_noiseFloorExtensionOnOff.AfterValueChanged -= m_nfeChanged;
                }
            }
            m_restoreModeDefaultsBtn.Click -= m_OnRestoreModeDefBtnClickHandler;

            // If the GUI parameter exists, the on/off parameter was never subscribed, and the
            // else-if above skips it.
            m_noiseFloorExtensionOnOff = null; // to remove ref to data dictionary parameter
            m_nfeGui = null;
        }

        /// <summary>
        /// Presets only the current mode; when no state manager service is registered, the click
        /// does nothing.
        /// </summary>
        private void OnRestoreModeDefBtnClick(object sender, EventArgs e)
        {
            IStateManager sm = InstrumentServiceProvider.GetService<IStateManager>();
            if (sm != null)
            {
                sm.Preset(PresetType.CurrentMode);
            }
        }


        #region Keys ---------------------------------------------------


        //Radio Standard
        private IOneOfNBranchSoftKeyInfo _radioStdButton;
        /// <summary>
        /// Disabled for users and without a data dictionary in its branch context; BindData makes
        /// it visible and enabled only when the radio standard parameter exists.
        /// </summary>
        private void CreateRadioStandardKey()
        {
            _radioStdButton = SoftKeyInfoFactory.CreateInstance(_radioStdButton);
            _radioStdButton.Position = 0;
            _radioStdButton.ButtonStyle = OneOfNBranchStyle.Normal;
            _radioStdButton.SetMultilineLabels(SoftpanelResources.RadioStd);
            _radioStdButton.UserEnabled = false;
            // Selecting the key opens the radio standard sub-panel.
            _radioStdButton.BranchContext = new SoftPanelActivationInfo(typeof(RadioStandardPanelInfo));
            _radioStdButton.HelpContext = 4002;
        }


        //Enable Non-Standard Measurements
        private IRotarySoftKeyInfo _enableNonStdMeasButton;
        private void CreateEnableNonStdMeasKey()
        {
            _enableNonStdMeasButton = SoftKeyInfoFactory.CreateInstance(_enableNonStdMeasButton);
            _enableNonStdMeasButton.Position = 1;
            _enableNonStdMeasButton.ButtonStyle = RotaryStyle.Special;
            _enableNonStdMeasButton.SetMultilineLabels(SoftpanelResources.EnableNonStdMeasurements);
            _enableNonStdMeasButton.UserEnabled = false;
            _enableNonStdMeasButton.HelpContext = 4007;
        }

        //EMC Standard
        private IOneOfNBranchSoftKeyInfo _emcStandard;
        private void CreateEmcStandardKey()
        {
            _emcStandard = SoftKeyInfoFactory.CreateInstance(_emcStandard);
            _emcStandard.Position = 2;
            _emcStandard.ButtonStyle = OneOfNBranchStyle.Normal;
            _emcStandard.SetMultilineLabels(SoftpanelResources.EmcStandard);
            _emcStandard.UserEnabled = true;
            // Unlike the radio standard key, this branch passes the panel's data dictionary to the
            // sub-panel it opens.
            _emcStandard.BranchContext = new SoftPanelActivationInfo(typeof(EmcStandardPanelInfo), _dataDictionary);
            _emcStandard.HelpContext = -1;
        }

        //CISPR Presets
        private IBranchSoftKeyInfo _cisprPreset;
        private void CreateCisprPresetKey()
        {
            _cisprPreset = SoftKeyInfoFactory.CreateInstance(_cisprPreset);
            _cisprPreset.Position = 3;
            _cisprPreset.ButtonStyle = BranchStyle.Normal;
            _cisprPreset.SetMultilineLabels(SoftpanelResources.CisprPresets);
            _cisprPreset.UserEnabled = true;
            _cisprPreset.BranchContext = new SoftPanelActivationInfo(typeof(CisprPresetPanelInfo), _dataDictionary);
            _cisprPreset.HelpContext = -1;
        }

        //Noise Reduction
        private IBranchSoftKeyInfo _noiseReduc;
        private void CreateNoiseReductionKey()
        {
            _noiseReduc = SoftKeyInfoFactory.CreateInstance(_noiseReduc);
            _noiseReduc.Position = 4;
            // BranchStyle.Current pairs with IndirectText, which UpdateNoiseReductionLabel fills
            // with the current noise correction value.
            _noiseReduc.ButtonStyle = BranchStyle.Current;
            _noiseReduc.SetMultilineLabels(SoftpanelResources.NoiseReduction);
            _noiseReduc.UserEnabled = true;
            _noiseReduc.BranchContext = new SoftPanelActivationInfo(typeof(NoiseReducPanelInfo));
            _noiseReduc.HelpContext = 4032;

        }

        private IBranchSoftKeyInfo _globalSettings;
        private void CreateGlobalSettingsKey()
        {
            _globalSettings = SoftKeyInfoFactory.CreateInstance(_globalSettings);
            // Position 5 on the first page; the restore-defaults button also uses position 5, but
            // AddKeys places it after the page break.
            _globalSettings.Position = 5;
            _globalSettings.ButtonStyle = BranchStyle.Global;
            _globalSettings.SetMultilineLabels(SoftpanelResources.GlobalSettings);
            _globalSettings.SetMultilineSupplemental(SoftpanelResources.GlobalSettingsAllModes);
            _globalSettings.UserEnabled = false;
            // Passes true rather than a data dictionary to the global settings panel.
            _globalSettings.BranchContext = new SoftPanelActivationInfo(typeof(GlobalSettingsSoftPanelInfo), true);
            _globalSettings.HelpContext = 3554; // Default help context for Global Settings panel 

        }

        //Legacy Compatibility
        private IBranchSoftKeyInfo _legacyCompatibilityBtn;
        private void CreateLegacyCompatibilityButton()
        {
            _legacyCompatibilityBtn = SoftKeyInfoFactory.CreateInstance(_legacyCompatibilityBtn);
            // Position 0 on the second page, since AddKeys adds it after the page break.
            _legacyCompatibilityBtn.Position = 0;
            _legacyCompatibilityBtn.ButtonStyle = BranchStyle.Tools;
            _legacyCompatibilityBtn.SetMultilineLabels(SoftpanelResources.LegacyCompatibility);
            _legacyCompatibilityBtn.UserEnabled = false;
            _legacyCompatibilityBtn.BranchContext = new SoftPanelActivationInfo(typeof(LegacyCompatibilityPanelInfo), _dataDictionary);
            _legacyCompatibilityBtn.HelpContext = 4047; // Default help context for the LegacyCompatibility panel
        }

        // Restore Mode Defaults button
        private IAlertGreenSoftKeyInfo m_restoreModeDefaultsBtn;
        private void CreateRestoreModeDefaultsBtn()
        {
            m_restoreModeDefaultsBtn = SoftKeyInfoFactory.CreateInstance(m_restoreModeDefaultsBtn);
            m_restoreModeDefaultsBtn.Position = 5;
            m_restoreModeDefaultsBtn.ButtonStyle = GreenButtonStyle.ActionStyle2; // kMode setup is second action
            m_restoreModeDefaultsBtn.SetMultilineLabels(SoftpanelResources.RestoreModeDefaults);
            // Add Message Box Info
            m_restoreModeDefaultsBtn.MsgBoxButtons = MessageBoxButtons.OKCancel;
            m_restoreModeDefaultsBtn.MsgBoxIcon = MessageBoxIcon.Exclamation;
            m_restoreModeDefaultsBtn.MsgBoxCaption = ApplicationResourceHelper.GetMessage(Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources.ConfirmMSOperation);
            m_restoreModeDefaultsBtn.MsgBoxMessage = ApplicationResourceHelper.GetMessage(Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources.ConfirmRestoreModeDefaults);

            m_restoreModeDefaultsBtn.Name = "m_restoreModeDefaultsBtn"; // for CCL
            m_restoreModeDefaultsBtn.UserEnabled = false;

            //Set the HelpFile Context
            m_restoreModeDefaultsBtn.HelpContext = 2307;

        }


        /// <summary>
        /// Both are null outside a ConnectEvents/DisconnectEvents pair, and at most one of them is
        /// subscribed at a time.
        /// </summary>
        IOnOffParameter m_noiseFloorExtensionOnOff;
        IEnumParameter m_nfeGui;

        /// <summary>
        /// Virtual and called from the base-class constructor chain before any derived constructor
        /// body runs; an override must still create the keys that BindData dereferences (radio
        /// standard, non-standard measurements, EMC standard, CISPR preset and noise reduction).
        /// </summary>
        protected virtual void CreateKeys()
        {
            CreateRadioStandardKey();
            CreateEnableNonStdMeasKey();
            CreateEmcStandardKey();
            CreateCisprPresetKey();
            CreateNoiseReductionKey();
            CreateGlobalSettingsKey();
            CreateLegacyCompatibilityButton();
            CreateRestoreModeDefaultsBtn();
        }

        /// <summary>
        /// Add order sets layout: six keys on the first page, then a page break, then legacy
        /// compatibility and restore defaults on the second page.
        /// </summary>
        protected virtual void AddKeys()
        {
            Add(_radioStdButton);
            Add(_enableNonStdMeasButton);
            Add(_emcStandard);
            Add(_cisprPreset);
            Add(_noiseReduc);
            Add(_globalSettings);
            AddPageBreak();
            Add(_legacyCompatibilityBtn);
            Add(m_restoreModeDefaultsBtn);
        }
        /// <summary>
        /// Instead of writing the label inside the parameter callback, this queues the refresh on
        /// the soft panel through SafeBeginInvoke.
        /// </summary>
        private void OnNoiseFloorReductionChanged(object sender, EventArgs e)
        {
            MethodInvoker method = UpdateNoiseReductionLabel;
            SoftPanel.SafeBeginInvoke(method);
        }

        /// <summary>
        /// If neither parameter is held, for example after DisconnectEvents, the label is left
        /// unchanged.
        /// </summary>
        private void UpdateNoiseReductionLabel()
        {
            if (m_nfeGui != null)
            {
                _noiseReduc.IndirectText =  m_nfeGui.FormattedValue;
            }
            else if (m_noiseFloorExtensionOnOff != null)
            {
                _noiseReduc.IndirectText = m_noiseFloorExtensionOnOff.FormattedValue;
            }
        }
        #endregion
    }
}
