/*
 * Builds the mode-setup softkey panel. It offers keys for radio standard, non-standard
 * measurements, EMC standard, CISPR preset, noise reduction, global settings and restoring mode
 * defaults. The run-time constructor creates the controls, binds them to parameters from the data
 * dictionary, sets help contexts and alert text, and then hides the EMC keys when the platform
 * database reports no EMC support. The noise reduction key is shown only when one of its features
 * is licensed, and its label follows either a display parameter or an on/off parameter. Restore
 * mode defaults asks the state manager for a mode preset.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;
using Agilent.SA.Types;
using Agilent.SA.Utils;

using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Summary description for SAModeSetupPanel.
    /// </summary>
    [DesignerCategory("")]
    public class SAModeSetupPanel : SoftPanel
    {
        private IApplicationContainer m_iac; // application container
        private RotaryButton m_enableNonStdMeasButton;
        private OneOfNBranchButton m_radioStdButton;
        private AlertGreenButton m_restoreModeDefaultsBtn;        
        private BranchButton m_noiseReduc;        
        private BranchButton m_globalSettings;
        private OneOfNBranchButton m_emcStandard;
        private OneOfNBranchButton m_cisprPreset;                

        /// <summary>
        /// Feature names passed to LicenseUtil.IsAnyFeatureLicensed; the noise reduction key stays
        /// visible if any one of them is licensed.
        /// </summary>
        string[] NoiseReducLicList = new string[] { "NoiseFloorExtension", "PhaseNoiseCompensation" };

        // Noise floor extension state
        IOnOffParameter m_noiseFloorExtensionOnOff;
        // Noise floor extension, display state
        IEnumParameter m_nfeGui;

        private System.ComponentModel.Container components;

        #region HelpAndMessageSetup

        /// <summary>
        /// Method to set HelpContext variables for each of the SoftKeys.
        /// </summary>
        private void HelpAndMessageSetup()
        {
            m_iac = InstrumentServiceProvider.GetService<IApplicationContainer>();

            // Help context for the panel itself; each softkey gets its own below, replacing the -1
            // set by InitializeComponent.
            HelpContext = 4001; // Advanced Properties HelpContext

            m_radioStdButton.HelpContext = 4002; // HelpContext for RadioStdButton (Set Radio Standard)

            m_enableNonStdMeasButton.HelpContext = 4007; // HelpContext for EnableNonStdMeasButton

            m_restoreModeDefaultsBtn.HelpContext = 2307; // HelpContext for RestoreModeDefaults Button

            m_noiseReduc.HelpContext = 4032; // HelpContext for Noise Reduction

            m_globalSettings.HelpContext = 3554; // HelpContext for Global Settings

            // Runs after InitializeComponent, so these resource strings overwrite the designer
            // placeholders "Alert" and "Default alert message".
            m_restoreModeDefaultsBtn.MsgBoxCaption = ApplicationResourceHelper.GetMessage(Common.CommonResources.RestoreModeDefaultsAlertTitle);
            m_restoreModeDefaultsBtn.MsgBoxMessage = ApplicationResourceHelper.GetMessage(Common.CommonResources.RestoreModeDefaultAlertMsg);
        }
        #endregion // HelpAndMessageSetup

        #region Constructors
        /// <summary>
        /// Parameterless constructor.  Used by designer to create
        /// the panel.  Do not delete this or make it private unless
        /// you intend to suppress the ability of the panel to display
        /// in the designer.
        /// </summary>
        public SAModeSetupPanel()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // The designer path skips BindData, so no parameters are bound and the EMC keys are
            // never hidden.
            HelpAndMessageSetup();
        }

        /// <summary>
        /// Constructor.  The one that is actually used at run time.
        /// </summary>
        /// <param name="data"></param>
        public SAModeSetupPanel(IDataDictionary data)
            : base(data)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            //Call function to bind data to UI
            BindData(data);
            // BindData and HelpAndMessageSetup both need the controls created by
            // InitializeComponent, so that call must come first.
            HelpAndMessageSetup();

            // Get the PlatformDatabase from the IDataDictionary.
            Hashtable platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");
            // The platform database must hold a bool under this key. A missing entry makes the
            // unboxing cast throw, and so does a null database at the indexer.
            bool isEMCSupported = (bool)platformDatabase["EMCSupportAvail"];

            // If EMCSupportAvail is false, hide the EmcStandard and CisprPreset softkeys.
            if (isEMCSupported == false)
            {
                // Both EMC-related keys are hidden together; EMC support has no effect on the
                // other keys.
                this.m_emcStandard.Visible = false;
                this.m_cisprPreset.Visible = false;
            }
        }

        private void BindData(IDataDictionary state)
        {
            IEnumParameter enumParameter;
            // A plain "as" cast is used here, so a missing or differently typed entry simply
            // leaves the radio standard readback unset.
            enumParameter = state[Names.RadioStandard] as IEnumParameter;
            if (enumParameter != null)
            {
                enumParameter.AfterValueChanged += OnRadioStdChanged;
                // Invoking the handler once right after subscribing shows the current standard
                // immediately instead of waiting for the first change.
                OnRadioStdChanged(enumParameter, EventArgs.Empty);
            }

            enumParameter = state.SafeGet<IEnumParameter>(Names.EnableNonStdMeasurements);
            if (enumParameter != null)
            {
                m_enableNonStdMeasButton.AddElement(enumParameter);
            }
            else
            {
                // With no parameter to bind, the key is disabled rather than hidden.
                m_enableNonStdMeasButton.Enabled = false;
            }

            enumParameter = state.SafeGet<IEnumParameter>(Names.EmcStandard);
            // Assigned even when null, leaving the key without a selected parameter.
            m_emcStandard.SelectedEnumParameter = enumParameter;

            // Noise floor extension
            CheckNoiseReduction();
            // Noise floor extension
            if (m_noiseFloorExtensionOnOff != null)
            {
                // m_noiseFloorExtensionOnOff is null when CheckNoiseReduction returned early for
                // lack of a license, so nothing is wired then. When the display parameter exists,
                // the label follows it; otherwise it follows the on/off state.
                if (m_nfeGui != null)
                {
                    m_nfeGui.AfterValueChanged += UpdateNoiseReductionLabel;
                }
                else
                {
                    m_noiseFloorExtensionOnOff.AfterValueChanged += UpdateNoiseReductionLabel;
                }
                // Pressing the key branches to the noise reduction panel.
                m_noiseReduc.BranchContextInfo = new SoftPanelActivationInfo(typeof(NoiseReducPanelInfo));
                // Sets the initial label, because the subscriptions above fire only on later
                // changes.
                UpdateNoiseReductionLabel(m_noiseFloorExtensionOnOff, EventArgs.Empty);
            }

            //initialize global settings button
            m_globalSettings.BranchContextInfo = new SoftPanelActivationInfo(typeof(GlobalSettingsSoftPanelInfo), new object[] { true });
        }
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Property to expose the Radio Standard button for testing.
        /// </summary>
        public OneOfNBranchButton RadioStdButton
        {
            get { return m_radioStdButton; }
        }

        /// <summary>
        /// Property to expose the Enable Non-Std Measurments button for testing.
        /// </summary>
        public RotaryButton EnableNonStdMeasButton
        {
            get { return m_enableNonStdMeasButton; }
        }

        /// <summary>
        /// Property to expose the EMC Standard button for testing.
        /// </summary>
        public OneOfNBranchButton EmcStandardButton
        {
            get { return m_emcStandard; }
        }

        /// <summary>
        /// Property to expose the CISPR Preset button for testing.
        /// </summary>
        public OneOfNBranchButton CisprPresetButton
        {
            get { return m_cisprPreset; }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SAModeSetupPanel));
            this.m_enableNonStdMeasButton = new Agilent.SA.AppCommon.RotaryButton();
            this.m_radioStdButton = new Agilent.SA.AppCommon.OneOfNBranchButton();
            this.m_restoreModeDefaultsBtn = new Agilent.SA.AppCommon.AlertGreenButton();
            this.m_globalSettings = new Agilent.SA.AppCommon.BranchButton();
            this.m_emcStandard = new Agilent.SA.AppCommon.OneOfNBranchButton();
            this.m_cisprPreset = new Agilent.SA.AppCommon.OneOfNBranchButton();
            this.m_noiseReduc = new Agilent.SA.AppCommon.BranchButton();
            this.SuspendLayout();
            // 
            // m_enableNonStdMeasButton
            // 
            this.m_enableNonStdMeasButton.BoolEnabled = false;
            this.m_enableNonStdMeasButton.BoolValue = false;
            this.m_enableNonStdMeasButton.BranchContextInfo = null;
            this.m_enableNonStdMeasButton.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.TwoElement;
            this.m_enableNonStdMeasButton.DataEnabled = false;
            this.m_enableNonStdMeasButton.DataText = "DataText";
            this.m_enableNonStdMeasButton.EnumEnabled = false;
            this.m_enableNonStdMeasButton.EnumValue = null;
            this.m_enableNonStdMeasButton.HelpContext = -1;
            this.m_enableNonStdMeasButton.Hint = "";
            resources.ApplyResources(this.m_enableNonStdMeasButton, "m_enableNonStdMeasButton");
            this.m_enableNonStdMeasButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Live;
            this.m_enableNonStdMeasButton.LabelText1 = "Enable Non-Std";
            this.m_enableNonStdMeasButton.LabelText2 = "Measurements";
            this.m_enableNonStdMeasButton.Name = "m_enableNonStdMeasButton";
            this.m_enableNonStdMeasButton.OwnerClick = false;
            this.m_enableNonStdMeasButton.Position = Agilent.SA.AppCommon.SoftKeyPosition.LeftTopOne;
            this.m_enableNonStdMeasButton.ScpiCommands = null;
            this.m_enableNonStdMeasButton.ScpiQueries = null;
            this.m_enableNonStdMeasButton.SelectedBooleanParameter = null;
            this.m_enableNonStdMeasButton.SelectedDataParameter = null;
            this.m_enableNonStdMeasButton.SelectedEnumParameter = null;
            this.m_enableNonStdMeasButton.SelectedKeyState = false;
            this.m_enableNonStdMeasButton.SupplementalText = "(Supplemental)";
            this.m_enableNonStdMeasButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_enableNonStdMeasButton.UserEnabled = false;
            // 
            // m_radioStdButton
            // 
            this.m_radioStdButton.BoolEnabled = false;
            this.m_radioStdButton.BoolValue = false;
            this.m_radioStdButton.BranchContextInfo = null;
            this.m_radioStdButton.DataEnabled = false;
            this.m_radioStdButton.DataText = "DataText";
            this.m_radioStdButton.EnumEnabled = false;
            this.m_radioStdButton.EnumValue = null;
            this.m_radioStdButton.HelpContext = -1;
            this.m_radioStdButton.Hint = "";
            resources.ApplyResources(this.m_radioStdButton, "m_radioStdButton");
            this.m_radioStdButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Live;
            this.m_radioStdButton.Name = "m_radioStdButton";
            this.m_radioStdButton.Readback2 = null;
            this.m_radioStdButton.ScpiCommands = null;
            this.m_radioStdButton.ScpiQueries = null;
            this.m_radioStdButton.SelectedBooleanParameter = null;
            this.m_radioStdButton.SelectedDataParameter = null;
            this.m_radioStdButton.SelectedEnumParameter = null;
            this.m_radioStdButton.SelectedKeyState = false;
            this.m_radioStdButton.SupplementalText = null;
            this.m_radioStdButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_radioStdButton.UserEnabled = false;
            // 
            // m_restoreModeDefaultsBtn
            // 
            this.m_restoreModeDefaultsBtn.BoolEnabled = false;
            this.m_restoreModeDefaultsBtn.BoolValue = false;
            this.m_restoreModeDefaultsBtn.BranchContextInfo = null;
            this.m_restoreModeDefaultsBtn.ButtonStyle = Agilent.SA.AppCommon.GreenButtonStyle.DynamicBinary;
            this.m_restoreModeDefaultsBtn.DataEnabled = false;
            this.m_restoreModeDefaultsBtn.DataText = "DataText";
            this.m_restoreModeDefaultsBtn.EnumEnabled = false;
            this.m_restoreModeDefaultsBtn.EnumValue = null;
            this.m_restoreModeDefaultsBtn.HelpContext = -1;
            this.m_restoreModeDefaultsBtn.Hint = "";
            resources.ApplyResources(this.m_restoreModeDefaultsBtn, "m_restoreModeDefaultsBtn");
            this.m_restoreModeDefaultsBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Live;
            this.m_restoreModeDefaultsBtn.MsgBoxButtons = System.Windows.Forms.MessageBoxButtons.OKCancel;
            this.m_restoreModeDefaultsBtn.MsgBoxCaption = "Alert";
            this.m_restoreModeDefaultsBtn.MsgBoxIcon = System.Windows.Forms.MessageBoxIcon.Exclamation;
            this.m_restoreModeDefaultsBtn.MsgBoxMessage = "Default alert message";
            this.m_restoreModeDefaultsBtn.Name = "m_restoreModeDefaultsBtn";
            this.m_restoreModeDefaultsBtn.Position = Agilent.SA.AppCommon.SoftKeyPosition.BottomBranchButton;
            this.m_restoreModeDefaultsBtn.ScpiCommands = null;
            this.m_restoreModeDefaultsBtn.ScpiQueries = null;
            this.m_restoreModeDefaultsBtn.SelectedBooleanParameter = null;
            this.m_restoreModeDefaultsBtn.SelectedDataParameter = null;
            this.m_restoreModeDefaultsBtn.SelectedEnumParameter = null;
            this.m_restoreModeDefaultsBtn.SelectedKeyState = false;
            this.m_restoreModeDefaultsBtn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_restoreModeDefaultsBtn.UserEnabled = false;
            this.m_restoreModeDefaultsBtn.Click += new System.EventHandler(this.OnRestoreModeDefBtnClick);
            // 
            // m_globalSettings
            // 
            this.m_globalSettings.BoolEnabled = false;
            this.m_globalSettings.BoolValue = false;
            this.m_globalSettings.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.BranchAndEnum;
            this.m_globalSettings.DataEnabled = false;
            this.m_globalSettings.DataText = "DataText";
            this.m_globalSettings.EnumEnabled = false;
            this.m_globalSettings.EnumValue = null;
            this.m_globalSettings.HelpContext = -1;
            this.m_globalSettings.Hint = "";
            resources.ApplyResources(this.m_globalSettings, "m_globalSettings");
            this.m_globalSettings.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Live;
            this.m_globalSettings.Name = "m_globalSettings";
            this.m_globalSettings.Position = Agilent.SA.AppCommon.SoftKeyPosition.OneOfN2;
            this.m_globalSettings.ScpiCommands = null;
            this.m_globalSettings.ScpiQueries = null;
            this.m_globalSettings.SelectedBooleanParameter = null;
            this.m_globalSettings.SelectedDataParameter = null;
            this.m_globalSettings.SelectedEnumParameter = null;
            this.m_globalSettings.SelectedKeyState = false;
            this.m_globalSettings.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_globalSettings.UserEnabled = false;
            // 
            // m_emcStandard
            // 
            this.m_emcStandard.BoolEnabled = false;
            this.m_emcStandard.BoolValue = false;
            this.m_emcStandard.BranchContextInfo = null;
            this.m_emcStandard.DataEnabled = false;
            this.m_emcStandard.DataText = "DataText";
            this.m_emcStandard.EnumEnabled = false;
            this.m_emcStandard.EnumValue = null;
            this.m_emcStandard.HelpContext = -1;
            this.m_emcStandard.Hint = "";
            resources.ApplyResources(this.m_emcStandard, "m_emcStandard");
            this.m_emcStandard.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Live;
            this.m_emcStandard.Name = "m_emcStandard";
            this.m_emcStandard.Position = Agilent.SA.AppCommon.SoftKeyPosition.LeftBottom;
            this.m_emcStandard.Readback2 = null;
            this.m_emcStandard.ScpiCommands = null;
            this.m_emcStandard.ScpiQueries = null;
            this.m_emcStandard.SelectedBooleanParameter = null;
            this.m_emcStandard.SelectedDataParameter = null;
            this.m_emcStandard.SelectedEnumParameter = null;
            this.m_emcStandard.SelectedKeyState = false;
            this.m_emcStandard.SupplementalText = null;
            this.m_emcStandard.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_emcStandard.UserEnabled = false;
            // 
            // m_cisprPreset
            // 
            this.m_cisprPreset.BoolEnabled = false;
            this.m_cisprPreset.BoolValue = false;
            this.m_cisprPreset.BranchContextInfo = null;
            this.m_cisprPreset.DataEnabled = false;
            this.m_cisprPreset.DataText = "DataText";
            this.m_cisprPreset.EnumEnabled = false;
            this.m_cisprPreset.EnumValue = null;
            this.m_cisprPreset.HelpContext = -1;
            this.m_cisprPreset.Hint = "";
            this.m_cisprPreset.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Live;
            resources.ApplyResources(this.m_cisprPreset, "m_cisprPreset");
            this.m_cisprPreset.LabelText2 = null;
            this.m_cisprPreset.Name = "m_cisprPreset";
            this.m_cisprPreset.Position = Agilent.SA.AppCommon.SoftKeyPosition.BottomOne;
            this.m_cisprPreset.Readback1 = null;
            this.m_cisprPreset.Readback2 = null;
            this.m_cisprPreset.ScpiCommands = null;
            this.m_cisprPreset.ScpiQueries = null;
            this.m_cisprPreset.SelectedBooleanParameter = null;
            this.m_cisprPreset.SelectedDataParameter = null;
            this.m_cisprPreset.SelectedEnumParameter = null;
            this.m_cisprPreset.SelectedKeyState = false;
            this.m_cisprPreset.SupplementalText = null;
            this.m_cisprPreset.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_cisprPreset.UserEnabled = false;
            // 
            // m_noiseReduc
            // 
            this.m_noiseReduc.BoolEnabled = false;
            this.m_noiseReduc.BoolValue = false;
            this.m_noiseReduc.BranchContextInfo = null;
            this.m_noiseReduc.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Branch;
            this.m_noiseReduc.DataEnabled = false;
            this.m_noiseReduc.DataText = "DataText";
            this.m_noiseReduc.EnumEnabled = false;
            this.m_noiseReduc.EnumValue = null;
            this.m_noiseReduc.HelpContext = -1;
            this.m_noiseReduc.Hint = "";
            resources.ApplyResources(this.m_noiseReduc, "m_noiseReduc");
            this.m_noiseReduc.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Live;
            this.m_noiseReduc.Name = "m_noiseReduc";
            this.m_noiseReduc.Position = Agilent.SA.AppCommon.SoftKeyPosition.OneOfN1;
            this.m_noiseReduc.ScpiCommands = null;
            this.m_noiseReduc.ScpiQueries = null;
            this.m_noiseReduc.SelectedBooleanParameter = null;
            this.m_noiseReduc.SelectedDataParameter = null;
            this.m_noiseReduc.SelectedEnumParameter = null;
            this.m_noiseReduc.SelectedKeyState = false;
            this.m_noiseReduc.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_noiseReduc.UserEnabled = false;
            // 
            // SAModeSetupPanel
            // 
            this.Controls.Add(this.m_cisprPreset);
            this.Controls.Add(this.m_emcStandard);
            this.Controls.Add(this.m_restoreModeDefaultsBtn);
            this.Controls.Add(this.m_radioStdButton);
            this.Controls.Add(this.m_enableNonStdMeasButton);
            this.Controls.Add(this.m_globalSettings);
            this.Controls.Add(this.m_noiseReduc);
            this.Name = "SAModeSetupPanel";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// A mode-level preset restores this mode's defaults. If no state manager service is
        /// registered, the click does nothing.
        /// </summary>
        private void OnRestoreModeDefBtnClick(object sender, EventArgs e)
        {
            // Get state manager.
            IStateManager stateMgr = InstrumentServiceProvider.GetService<IStateManager>();

            if (stateMgr != null)
            {
                // Call preset
                stateMgr.Preset(PresetType.Mode);
            }
        }

        /// <summary>
        /// Called from BindData. It fills both noise-correction fields from the panel's data
        /// dictionary only when licensed. On the early return both stay null, which BindData uses
        /// to skip wiring the label.
        /// </summary>
        private void CheckNoiseReduction()
        {
            // Check if noise floor extension license exists
            if (!LicenseUtil.IsAnyFeatureLicensed(NoiseReducLicList))
            {
                m_noiseReduc.Visible = false; // hide menu if no license
                return;
            }
            // Either lookup may yield null if the dictionary has no such entry; the key is still
            // shown in that case.
            m_noiseFloorExtensionOnOff = m_data.SafeGet<IOnOffParameter>("NoiseCorrections");
            m_nfeGui = m_data.SafeGet<IOnOffParameter>("NoiseCorrectionsGui");
            m_noiseReduc.Visible = true;
        }

        /// <summary>
        /// Picks the label text in priority order. The display parameter's string form comes first,
        /// then the on/off state mapped to the On or Off resource text, and a missing on/off
        /// parameter gives the Off text.
        /// </summary>
        private void UpdateNoiseReductionLabel(object sender, EventArgs e)
        {
            if ((m_nfeGui != null))
            {
                m_noiseReduc.IndirectText = m_nfeGui.ToString();
            }
            else if (m_noiseFloorExtensionOnOff != null && m_noiseFloorExtensionOnOff.Value == OnOffValue.On)
            {
                m_noiseReduc.IndirectText = SoftpanelResources.NfeOn;
            }
            else
            {
                m_noiseReduc.IndirectText = SoftpanelResources.NfeOff;
            }
        }

        private void OnNoiseReduc(object sender, EventArgs e)
        {
            // A hidden key means no license was found, so there is no panel to jump to.
            if (!m_noiseReduc.Visible)
            {
                return;
            }

            // Jump to the noise floor expansion panel
            if (LicenseUtil.IsAnyFeatureLicensed(NoiseReducLicList))
            {
                // Switching panels needs the parent container; without one the call does nothing.
                SoftPanelContainer softPanelContainer = ParentControl as SoftPanelContainer;
                if (softPanelContainer != null)
                    softPanelContainer.SetContext(new SoftPanelActivationInfo(typeof(NoiseReducPanelInfo)));
            }
        }

        private void OnRadioStdChanged(object sender, EventArgs e)
        {
            // Only an enum parameter sender can be read; any other sender, including null, is
            // ignored.
            IEnumParameter enumParameter = sender as IEnumParameter;
            if (enumParameter == null)
            {
                return;
            }
            
            // The raw enum value is cast to RadioStandard and used to index Members, so the
            // readback shows that member's display name rather than the enum identifier.
            RadioStandard radioStandard = (RadioStandard)enumParameter.Value;
            m_radioStdButton.Readback1 = enumParameter.Members[radioStandard].DisplayName;
        }
    }
}
