/*
 * Provides the Import Data soft-key panel for WLAN measurements, a one-of-N choice among Capture
 * Buffer, Mask and, when the OFDMA license check passes, Wlan 11ax Configuration. The selected key
 * is tracked in m_selectedButton, m_selectedButtonText and each key's KeyState. Click handlers
 * switch the selection, and OnActiveContext enables keys and moves the selection to fit the
 * current measurement and radio standard. OnClickOpen reads which key is SelectedOn, asks the
 * save/recall service for the matching import, and returns to the previous panel.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using SA = Agilent.SA;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Kernel;
using Agilent.SA.AppCommon;
using Agilent.SA.MainApplication;
using Agilent.SA.MeasCommon;
using Agilent.SA.Types;
using Agilent.SA.DataLib;
using Keysight.SA.Data;
using Agilent.SA.Serialize;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.LogicalLicenseInterfaces;
using Agilent.SA.Measurements.WlanEvm;
using Agilent.SA.Measurements.WLANMeasUtil;

namespace Agilent.SA.Measurements
{
    using Utilities = Agilent.SA.Measurements.WlanEvm.Utilities;
    [DesignerCategory("")]
    public class WlanImportPanel : ImportDataBasePanel
    {
        /// <summary>
        /// Folder name passed to RecallPresetMaskFile when the Mask key is selected.
        /// </summary>
        const string DefaultFolderName = "masks";
        private SA.AppCommon.OneOfNSelectionButton m_CaptureBufferImportBtn;
        private SA.AppCommon.OneOfNSelectionButton m_MaskImportBtn;
        private SA.AppCommon.OneOfNSelectionButton m_Wlan11axConfigBtn;
        /// <summary>
        /// Stored as the selected-key text for the 11ax key, since its LabelText1 holds only the
        /// first label line.
        /// </summary>
        private const string Wlan11axConfigLabelText = "Wlan 11ax Config";
        private Agilent.SA.Application.IApplication m_application;

        /// <summary>
        /// The application is assigned only after the chained constructor has run, including the
        /// ActiveContext subscription; OnActiveContext reads it to find the current measurement.
        /// </summary>
        public WlanImportPanel(IDataDictionary data, SA.Application.IApplication app)
            : this(data)
        {
            m_application = app;
        }

        private WlanImportPanel(IDataDictionary data) : base(data)
        {
            InitializeComponent();

            // The list is rebuilt in the order Mask, Capture Buffer, then the 11ax key when
            // licensed; the click handlers deselect every key in this list.
            m_oneOfNList.Clear();
            m_oneOfNList.Add(m_MaskImportBtn);
            m_oneOfNList.Add(m_CaptureBufferImportBtn);

            // check 11ax license, add 11ax config button if there is license 
            if (WLANMeasUtilities.CheckWLANLicense(WLANType.OFDMA_FORMAT))
            {
                m_oneOfNList.Add(m_Wlan11axConfigBtn);
            }


            OneOfNButtonList.Clear();
            OneOfNButtonList = m_oneOfNList;

            // Capture Buffer is the initial selection; its key state and both tracking fields are
            // set together so OnClickOpen and the handlers agree.
            m_CaptureBufferImportBtn.KeyState = SA.AppCommon.SoftKeyStates.SelectedOn;
            m_selectedButton = m_CaptureBufferImportBtn;
            m_selectedButtonText = m_CaptureBufferImportBtn.LabelText1;

            ActiveContext += new EventHandler(OnActiveContext);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private IContainer components;

        /// <summary>
        /// The 11ax key is added to Controls and brought forward only when the same license check
        /// used in the constructor passes; each SetChildIndex to 0 moves that key to the front, so
        /// m_open ends frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_CaptureBufferImportBtn = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_MaskImportBtn = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_Wlan11axConfigBtn = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.SuspendLayout();
            // 
            // m_selectedButton
            // 
            this.m_selectedButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.SelectedOn;
            this.m_selectedButton.Name = "m_selectedButton";
            // 
            // m_CaptureBufferImportBtn
            // 
            this.m_CaptureBufferImportBtn.BoolEnabled = false;
            this.m_CaptureBufferImportBtn.BoolValue = false;
            this.m_CaptureBufferImportBtn.ButtonStyle = SA.AppCommon.ImmediateActionStyle.PushBtn;
            this.m_CaptureBufferImportBtn.DataEnabled = false;
            this.m_CaptureBufferImportBtn.DataText = "DataText";
            this.m_CaptureBufferImportBtn.EnumEnabled = false;
            this.m_CaptureBufferImportBtn.EnumValue = null;
            this.m_CaptureBufferImportBtn.HelpContext = 45560;
            this.m_CaptureBufferImportBtn.Hint = "";
            this.m_CaptureBufferImportBtn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_CaptureBufferImportBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.SelectedOff;
            this.m_CaptureBufferImportBtn.LabelText1 = "Capture";
            this.m_CaptureBufferImportBtn.LabelText2 = "Buffer";
            this.m_CaptureBufferImportBtn.Location = new System.Drawing.Point(1, 515);
            this.m_CaptureBufferImportBtn.Name = "m_CaptureBufferImportBtn";
            this.m_CaptureBufferImportBtn.Position = Agilent.SA.AppCommon.SoftKeyPosition.Bottom4;
            this.m_CaptureBufferImportBtn.SelectedBooleanParameter = null;
            this.m_CaptureBufferImportBtn.SelectedDataParameter = null;
            this.m_CaptureBufferImportBtn.SelectedEnumParameter = null;
            this.m_CaptureBufferImportBtn.SelectedKeyState = false;
            this.m_CaptureBufferImportBtn.SupplementalText = "(Import)";
            this.m_CaptureBufferImportBtn.SupplementalText2 = "(Supplemental2)";
            this.m_CaptureBufferImportBtn.TabIndex = 8;
            this.m_CaptureBufferImportBtn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_CaptureBufferImportBtn.UserEnabled = false;
            this.m_CaptureBufferImportBtn.Click += new System.EventHandler(this.CaptureBufferBtnClick);
            // 
            // m_MaskImportBtn
            // 
            this.m_MaskImportBtn.BoolEnabled = false;
            this.m_MaskImportBtn.BoolValue = false;
            this.m_MaskImportBtn.DataEnabled = false;
            this.m_MaskImportBtn.DataText = "DataText";
            this.m_MaskImportBtn.EnumEnabled = false;
            this.m_MaskImportBtn.EnumValue = null;
            this.m_MaskImportBtn.HelpContext = 45559;
            this.m_MaskImportBtn.Hint = "";
            this.m_MaskImportBtn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_MaskImportBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.SelectedOff;
            this.m_MaskImportBtn.LabelText1 = "Mask";
            this.m_MaskImportBtn.Location = new System.Drawing.Point(1, 420);
            this.m_MaskImportBtn.Name = "m_MaskImportBtn";
            this.m_MaskImportBtn.Position = Agilent.SA.AppCommon.SoftKeyPosition.Bottom3;
            this.m_MaskImportBtn.SelectedBooleanParameter = null;
            this.m_MaskImportBtn.SelectedDataParameter = null;
            this.m_MaskImportBtn.SelectedEnumParameter = null;
            this.m_MaskImportBtn.SelectedKeyState = false;
            this.m_MaskImportBtn.SupplementalText = "(Import)";
            this.m_MaskImportBtn.SupplementalText2 = "(Supplemental2)";
            this.m_MaskImportBtn.TabIndex = 8;
            this.m_MaskImportBtn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_MaskImportBtn.UserEnabled = false;
            this.m_MaskImportBtn.Click += new System.EventHandler(this.MaskBtnClick);
            // 
            // m_Wlan11axConfigBtn
            // 
            this.m_Wlan11axConfigBtn.BoolEnabled = false;
            this.m_Wlan11axConfigBtn.BoolValue = false;
            this.m_Wlan11axConfigBtn.ButtonStyle = SA.AppCommon.ImmediateActionStyle.PushBtn;
            this.m_Wlan11axConfigBtn.DataEnabled = false;
            this.m_Wlan11axConfigBtn.DataText = "DataText";
            this.m_Wlan11axConfigBtn.EnumEnabled = false;
            this.m_Wlan11axConfigBtn.EnumValue = null;
            this.m_Wlan11axConfigBtn.HelpContext = -1;
            this.m_Wlan11axConfigBtn.Hint = "";
            this.m_Wlan11axConfigBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.SelectedOff;
            this.m_Wlan11axConfigBtn.LabelText1 = "Wlan 11ax";
            this.m_Wlan11axConfigBtn.LabelText2 = "Configuration";
            this.m_Wlan11axConfigBtn.Location = new System.Drawing.Point(1, 420);
            this.m_Wlan11axConfigBtn.Name = "m_Wlan11axConfigBtn";
            this.m_Wlan11axConfigBtn.Position = Agilent.SA.AppCommon.SoftKeyPosition.Bottom5;
            this.m_Wlan11axConfigBtn.SelectedBooleanParameter = null;
            this.m_Wlan11axConfigBtn.SelectedDataParameter = null;
            this.m_Wlan11axConfigBtn.SelectedEnumParameter = null;
            this.m_Wlan11axConfigBtn.SelectedKeyState = false;
            this.m_Wlan11axConfigBtn.SupplementalText = "(Supplemental)";
            this.m_Wlan11axConfigBtn.SupplementalText2 = "(Supplemental2)";
            this.m_Wlan11axConfigBtn.TabIndex = 1;
            this.m_Wlan11axConfigBtn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_Wlan11axConfigBtn.UserEnabled = true;
            this.m_Wlan11axConfigBtn.HelpContext = 45629;
            this.m_Wlan11axConfigBtn.Click += new System.EventHandler(this.Wlan11axConfigBtn_Click);

            // 
            // ImportPanel
            // 
            this.Controls.Add(this.m_MaskImportBtn);
            this.Controls.Add(this.m_CaptureBufferImportBtn);
            // check 11ax license, add 11ax config button if there is license 
            if (WLANMeasUtilities.CheckWLANLicense(WLANType.OFDMA_FORMAT))
            {
                this.Controls.Add(this.m_Wlan11axConfigBtn);
            }

            this.Name = "ImportPanel";
            this.Size = new System.Drawing.Size(156, 704);
            this.Title = "Import Data";

            this.Controls.SetChildIndex(this.m_MaskImportBtn, 0);
            this.Controls.SetChildIndex(this.m_CaptureBufferImportBtn, 0);
            // check 11ax license, add 11ax config button if there is license 
            if (WLANMeasUtilities.CheckWLANLicense(WLANType.OFDMA_FORMAT))
            {
                this.Controls.SetChildIndex(this.m_Wlan11axConfigBtn, 0);
            }

            this.Controls.SetChildIndex(this.m_open, 0);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Runs when the panel becomes the active context. SEM allows only Mask; EVM and EVMM allow
        /// Capture Buffer, plus the 11ax key for 11ax standards with the license, except under
        /// AUTO, which changes nothing; any other measurement disables all three keys without
        /// moving the selection.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            IEnumParameter std = m_data.SafeGet<IEnumParameter>("WLANRadioStd");
            if (m_application.CurrentMeasurement == m_application.GetMeasurement("SEM"))
            {
                m_MaskImportBtn.Enabled = true;
                m_CaptureBufferImportBtn.Enabled = false;
                m_Wlan11axConfigBtn.Enabled = false;
                // The capture key and the 11ax config key are both moved off here, since neither
                // is available in SEM.
                if (m_selectedButton == m_CaptureBufferImportBtn || m_selectedButton == m_Wlan11axConfigBtn)
                {
                    m_CaptureBufferImportBtn.KeyState = SoftKeyStates.SelectedOff;
                    m_Wlan11axConfigBtn.KeyState = SoftKeyStates.SelectedOff;
                    m_MaskImportBtn.KeyState = SoftKeyStates.SelectedOn;
                    m_selectedButton = m_MaskImportBtn;
                    m_selectedButtonText = m_MaskImportBtn.LabelText1;
                }
            }
            else if (m_application.CurrentMeasurement == m_application.GetMeasurement("EVM") || m_application.CurrentMeasurement == m_application.GetMeasurement("EVMM"))
            {
                // For an 11ax standard Mask is disabled; if Mask was selected and the 11ax key is
                // enabled, the selection moves to the 11ax key, otherwise it stays where it was.
                if (Utilities.Is11ax(std))
                {
                    m_MaskImportBtn.Enabled = false;
                    m_CaptureBufferImportBtn.Enabled = true;
                    if ((WLANRadioStandard)std.Value != WLANRadioStandard.ACQUISITION)
                    {
                        m_CaptureBufferImportBtn.Enabled = true;
                    }

                    if (WLANMeasUtilities.CheckWLANLicense(WLANType.OFDMA_FORMAT))
                    {
                        m_Wlan11axConfigBtn.Enabled = true;
                    }
                    else
                    {
                        m_Wlan11axConfigBtn.Enabled = false;
                    }

                    if (m_selectedButton == m_MaskImportBtn && m_Wlan11axConfigBtn.Enabled)
                    {
                        m_MaskImportBtn.KeyState = SoftKeyStates.SelectedOff;
                        m_Wlan11axConfigBtn.KeyState = SoftKeyStates.SelectedOn;
                        m_selectedButton = m_Wlan11axConfigBtn;
                        m_selectedButtonText = Wlan11axConfigLabelText;
                    }
                }
                else if ((WLANRadioStandard)std.Value != WLANRadioStandard.AUTO)
                {
                    // Reached for non-11ax standards other than AUTO; with AUTO the enabled states
                    // and the selection are left as they were.
                    m_MaskImportBtn.Enabled = false;
                    m_CaptureBufferImportBtn.Enabled = true;
                    m_Wlan11axConfigBtn.Enabled = false;
                    // Example: with Mask selected from SEM, switching to EVM under a non-11ax,
                    // non-AUTO standard moves the selection to Capture Buffer.
                    if (m_selectedButton == m_MaskImportBtn || m_selectedButton == m_Wlan11axConfigBtn)
                    {
                        m_MaskImportBtn.KeyState = SoftKeyStates.SelectedOff;
                        m_Wlan11axConfigBtn.KeyState = SoftKeyStates.SelectedOff;
                        m_CaptureBufferImportBtn.KeyState = SoftKeyStates.SelectedOn;
                        m_selectedButton = m_CaptureBufferImportBtn;
                        m_selectedButtonText = m_CaptureBufferImportBtn.LabelText1;
                    }
                }
            }
            else
            {
                m_MaskImportBtn.Enabled = false;
                m_CaptureBufferImportBtn.Enabled = false;
                m_Wlan11axConfigBtn.Enabled = false;
            }
        }

        protected override void OnClickOpen(object sender, EventArgs e)
        {
            // Checked in the order Capture Buffer, Mask, 11ax, so the first key found SelectedOn
            // decides the import; with no save/recall service nothing is imported.
            if (m_saveRecallService != null && m_CaptureBufferImportBtn.KeyState == SA.AppCommon.SoftKeyStates.SelectedOn)
            {
                m_saveRecallService.ImportDataFromFile(DataContainerType.Meas, 0);
            }
            else if (m_saveRecallService != null && m_MaskImportBtn.KeyState == SA.AppCommon.SoftKeyStates.SelectedOn)
            {
                m_saveRecallService.RecallPresetMaskFile(DefaultFolderName);
            }
            else if (m_saveRecallService != null && m_Wlan11axConfigBtn.KeyState == SA.AppCommon.SoftKeyStates.SelectedOn)
            {
                m_saveRecallService.ImportDataFromFile(DataContainerType.Wlan11axConfig, 0);
            }

            // The panel returns to the previous one whether or not an import ran, as long as its
            // parent is a SoftPanelContainer.
            SoftPanelContainer panelContainer = this.ParentControl as SoftPanelContainer;
            if (panelContainer != null)
            {
                panelContainer.Previous();
            }
        }

        /// <summary>
        /// Each click handler clears KeyState on every key in m_oneOfNList, then sets its own key
        /// SelectedOn and records it as the selection.
        /// </summary>
        private void CaptureBufferBtnClick(object sender, EventArgs e)
        {
            m_selectedButton = m_CaptureBufferImportBtn;
            foreach (object button in m_oneOfNList)
            {
                OneOfNSelectionButton oneOfNButton = button as OneOfNSelectionButton;
                if (oneOfNButton != null)
                {
                    oneOfNButton.KeyState = SoftKeyStates.SelectedOff;
                }
            }
            m_CaptureBufferImportBtn.KeyState = SoftKeyStates.SelectedOn;
            m_selectedButtonText = m_CaptureBufferImportBtn.LabelText1;
        }

        private void MaskBtnClick(object sender, EventArgs e)
        {
            m_selectedButton = m_MaskImportBtn;
            foreach (object button in m_oneOfNList)
            {
                OneOfNSelectionButton oneOfNButton = button as OneOfNSelectionButton;
                if (oneOfNButton != null)
                {
                    oneOfNButton.KeyState = SoftKeyStates.SelectedOff;
                }
            }
            m_MaskImportBtn.KeyState = SoftKeyStates.SelectedOn;
            m_selectedButtonText = m_MaskImportBtn.LabelText1;
        }

        /// <summary>
        /// Records the fixed label constant rather than LabelText1, matching what OnActiveContext
        /// stores for this key.
        /// </summary>
        private void Wlan11axConfigBtn_Click(object sender, EventArgs e)
        {
            m_selectedButton = m_Wlan11axConfigBtn;
            foreach (object button in m_oneOfNList)
            {
                OneOfNSelectionButton oneOfNButton = button as OneOfNSelectionButton;
                if (oneOfNButton != null)
                {
                    oneOfNButton.KeyState = SoftKeyStates.SelectedOff;
                }
            }
            m_Wlan11axConfigBtn.KeyState = SoftKeyStates.SelectedOn;
            m_selectedButtonText = Wlan11axConfigLabelText;
        }
    }
}
