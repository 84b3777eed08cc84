/*
 * An import soft-key panel that builds on the base import panel and adds a capture-buffer choice
 * and two zone-map choices when the application supports them. Initialize builds the one-of-N
 * button list from the constructor flag and from the interfaces the application implements, then
 * sets it as the panel's OneOfNButtonList. The inherited m_dataFileType decides which key
 * UpdateDataFileTypeSelectKey lights, and that method runs after a click, on every paint and on
 * Initialize. OnClickOpen imports a capture buffer itself, passes trace types to the base panel,
 * and in every other case returns to the previous panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Serialize;
using Agilent.SA.SocketIo;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;


namespace Agilent.SA.Measurements
{
    [DesignerCategoryAttribute("")]
    public class SoappImportPanel : ImportDataBasePanel
    {
        #region --- Member Variables --- 
        private IContainer components;
        private OneOfNSelectionButton m_captureBufferBtn;
        private OneOfNSelectionButton m_MapOmfImportButton;
        private OneOfNSelectionButton m_MapScpImportButton;
        /// <summary>
        /// Initialize sets this before the IsIqCaptureApplication and IsMapContainingApp checks,
        /// because both of them cast it.
        /// </summary>
        private IApplication m_application;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public SoappImportPanel(IDataDictionary data, IApplication application, bool AmpcorSupport)
            : base(data)
        {
            Initialize(application, AmpcorSupport);
        }

        /// <summary>
        /// This behaves the same as passing false for AmpcorSupport, so the inherited list is
        /// emptied and no Ampcor key is added.
        /// </summary>
        public SoappImportPanel(IDataDictionary data, IApplication application)
            : base(data)
        {
            Initialize(application, false);
        }
        private void Initialize(IApplication application, bool AmpcorSupport)
        {
            m_application = application;

            // These checks read m_application, so they must run after it is assigned on the line
            // above.
            bool CaptureBufferApp = IsIqCaptureApplication();
            bool MapContained = IsMapContainingApp();

            InitializeComponent();
            if (!AmpcorSupport)
            {
                // The inherited keys are dropped, so only the keys added below remain. For
                // example, a capture application without maps ends up with a one-key list.
                this.m_oneOfNList.Clear();
            }
            else
            {

                // The unboxing cast needs this entry to hold a bool, and any other value throws.
                bool AmpcorLVInst = (bool)m_application.DataDictionary["AmpcorLLAllowed"];
                if (AmpcorLVInst)
                {
                    this.m_ampcorSelectBranchBtn.Visible = true;
                    // The Contains check keeps the Ampcor key from being listed twice when the
                    // base panel already holds it.
                    if (!this.m_oneOfNList.Contains(this.m_ampcorSelectBranchBtn))
                    {
                        this.m_oneOfNList.Add(this.m_ampcorSelectBranchBtn);
                    }
                }
            }
            if (CaptureBufferApp==true)
            {
                this.m_oneOfNList.Add(this.m_captureBufferBtn);
            }
            if (MapContained==true)
            {
                this.m_oneOfNList.Add(this.m_MapOmfImportButton);
                this.m_oneOfNList.Add(this.m_MapScpImportButton);
            }
            // The panel's button list is replaced by m_oneOfNList, so lookups through
            // OneOfNButtonList see the keys this class lights.
            this.OneOfNButtonList.Clear();
            this.OneOfNButtonList = this.m_oneOfNList;

            if (CaptureBufferApp == true)
            {
                this.m_captureBufferBtn.KeyState = SoftKeyStates.Enabled_Lit;
                this.m_captureBufferBtn.Click += new EventHandler(SelectionBtnClick);
                // Capture applications start with the capture buffer selected instead of the type
                // set by the base panel.
                m_dataFileType = DataFileType.CaptureBuffer;
                UpdateDataFileTypeSelectKey();
            }
            // InitializeComponent always creates the map keys and adds them to Controls, so hiding
            // them is what removes them from non-map applications.
            m_MapOmfImportButton.Visible = MapContained;
            m_MapScpImportButton.Visible = MapContained;
            this.ActiveContext += new EventHandler(OnActiveContext);
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Soft Key Event Handling

        //selection
        private void SelectionBtnClick(object sender, EventArgs e)
        {
            m_selectedButton = m_captureBufferBtn;
            m_dataFileType = DataFileType.CaptureBuffer;
            UpdateDataFileTypeSelectKey();
        }

        // update the state of each button in the OneOfN group
        private void UpdateDataFileTypeSelectKey()
        {
            // Every listed key is unlit first. Only the capture-buffer key is relit below, so any
            // other file type leaves all of these keys unlit.
            for (int i = 0; i < this.m_oneOfNList.Count; i++)
            {
                OneOfNSelectionButton button = this.m_oneOfNList[i] as OneOfNSelectionButton;
                button.KeyState = SoftKeyStates.Enabled_NotLit;
            }

            if (m_dataFileType == DataFileType.CaptureBuffer)
            {
                this.m_captureBufferBtn.KeyState = SoftKeyStates.Enabled_Lit;
                // The selected text is built from the two label lines, which gives "Capture
                // Buffer" with the labels set in InitializeComponent.
                SelectedButtonText = m_captureBufferBtn.LabelText1 + " " + m_captureBufferBtn.LabelText2;
            }
        }
        #endregion

        /// <summary>
        /// if importing a capture buffer then do that, else branch to the
        /// base panel for the trace types.
        /// </summary>
        protected override void OnClickOpen(object sender, EventArgs e)
        {
            // The click is ignored while AppHelpProvider.State is true.
            if (AppHelpProvider.State)
                return;

            if (m_saveRecallService != null)
            {
                // After a capture-buffer import, control falls through to the Previous call. Trace
                // types return early so that the base panel handles the rest.
                if (m_dataFileType == DataFileType.CaptureBuffer)
                {
                    m_saveRecallService.ImportDataFromFile(DataContainerType.IqCaptureBuffer, 0);
                }

                else if (m_dataFileType == DataFileType.Trace ||
                    m_dataFileType == DataFileType.Trace1 ||
                    m_dataFileType == DataFileType.Trace2)
                {
                    base.OnClickOpen(sender, e);
                    return;
                }
            }
            // When there is no save-recall service, or the type is neither capture buffer nor
            // trace, the click only goes back to the previous panel.
            SoftPanelContainer container = this.ParentControl as SoftPanelContainer;
            if (container != null)
                container.Previous();
        }
        private void OnActiveContext(object sender, EventArgs e)
        {
            // Keys are enabled according to the interfaces the current measurement implements.
            // They stay in the list while disabled.
            IIQCaptureMeasurement captureBuffer = m_application.CurrentMeasurement as IIQCaptureMeasurement;
            IOfdmaMapChanger mapChanger = m_application.CurrentMeasurement as IOfdmaMapChanger;
            
            this.m_captureBufferBtn.Enabled = captureBuffer != null;

            UpdateDataFileTypeSelectKey();

            this.m_MapScpImportButton.Enabled = mapChanger != null;
            this.m_MapOmfImportButton.Enabled = mapChanger != null;
        }
        private Boolean IsIqCaptureApplication()
        {
            IIQCaptureApplication application = this.m_application as IIQCaptureApplication;
            if (application != null)
            {
                return true;
            }
            return false;
        }
        private Boolean IsMapContainingApp()
        {
            IOfdmaMapContainer application = this.m_application as IOfdmaMapContainer;
            return application != null;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // Re-lighting on every paint keeps the key states in step with m_dataFileType.
            base.OnPaint(e);
            UpdateDataFileTypeSelectKey();
        }

        #region Acquisition Data Import Panel
        public OneOfNSelectionButton CaptureBufferBtn { get { return m_captureBufferBtn; } }
        public OneOfNButtonCollection ButtonCollection { get { return m_oneOfNList; } }

        #endregion
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_captureBufferBtn = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_MapOmfImportButton = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_MapScpImportButton = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.SuspendLayout();
            // 
            // m_selectedButton
            // 
            this.m_selectedButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled_Lit;

            this.m_selectedButton.Name = "m_selectedButton";
            // 
            // m_captureBufferBtn
            // 
            this.m_captureBufferBtn.BoolEnabled = false;
            this.m_captureBufferBtn.BoolValue = false;
            this.m_captureBufferBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Default;
            this.m_captureBufferBtn.DataEnabled = false;
            this.m_captureBufferBtn.DataText = "DataText";
            this.m_captureBufferBtn.EnumEnabled = false;
            this.m_captureBufferBtn.EnumValue = null;
            this.m_captureBufferBtn.HelpContext = -1;
            this.m_captureBufferBtn.Hint = "";
            this.m_captureBufferBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled_NotLit;
            this.m_captureBufferBtn.LabelText1 = "Capture";
            this.m_captureBufferBtn.LabelText2 = "Buffer";
            this.m_captureBufferBtn.Location = new System.Drawing.Point(1, 420);
            this.m_captureBufferBtn.Name = "m_captureBufferBtn";
            this.m_captureBufferBtn.Position = Agilent.SA.AppCommon.SoftKeyPosition.Ext_Rt_4;
            this.m_captureBufferBtn.SelectedBooleanParameter = null;
            this.m_captureBufferBtn.SelectedDataParameter = null;
            this.m_captureBufferBtn.SelectedEnumParameter = null;
            this.m_captureBufferBtn.SelectedKeyState = false;
            this.m_captureBufferBtn.SupplementalText = "(Supplemental)";
            this.m_captureBufferBtn.SupplementalText2 = "(Supplemental2)";
            this.m_captureBufferBtn.TabIndex = 3;
            this.m_captureBufferBtn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_captureBufferBtn.UserEnabled = false;
            // 
            // m_MapOmfImportButton
            // 
            this.m_MapOmfImportButton.BoolEnabled = false;
            this.m_MapOmfImportButton.BoolValue = false;
            this.m_MapOmfImportButton.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Default;
            this.m_MapOmfImportButton.DataEnabled = false;
            this.m_MapOmfImportButton.DataText = "DataText";
            this.m_MapOmfImportButton.EnumEnabled = false;
            this.m_MapOmfImportButton.EnumValue = null;
            this.m_MapOmfImportButton.HelpContext = -1;
            this.m_MapOmfImportButton.Hint = "";
            this.m_MapOmfImportButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled_NotLit;
            this.m_MapOmfImportButton.LabelText1 = "Zone Map";
            this.m_MapOmfImportButton.LabelText2 = "OMF Type";
            this.m_MapOmfImportButton.Location = new System.Drawing.Point(1, 325);
            this.m_MapOmfImportButton.Name = "m_MapOmfImportButton";
            this.m_MapOmfImportButton.Position = Agilent.SA.AppCommon.SoftKeyPosition.Ext_Rt_3;
            this.m_MapOmfImportButton.SelectedBooleanParameter = null;
            this.m_MapOmfImportButton.SelectedDataParameter = null;
            this.m_MapOmfImportButton.SelectedEnumParameter = null;
            this.m_MapOmfImportButton.SelectedKeyState = false;
            this.m_MapOmfImportButton.SupplementalText = "(Supplemental)";
            this.m_MapOmfImportButton.SupplementalText2 = "(Supplemental2)";
            this.m_MapOmfImportButton.TabIndex = 4;
            this.m_MapOmfImportButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_MapOmfImportButton.UserEnabled = false;
            // 
            // m_MapScpImportButton
            // 
            this.m_MapScpImportButton.BoolEnabled = false;
            this.m_MapScpImportButton.BoolValue = false;
            this.m_MapScpImportButton.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Default;
            this.m_MapScpImportButton.DataEnabled = false;
            this.m_MapScpImportButton.DataText = "DataText";
            this.m_MapScpImportButton.EnumEnabled = false;
            this.m_MapScpImportButton.EnumValue = null;
            this.m_MapScpImportButton.HelpContext = -1;
            this.m_MapScpImportButton.Hint = "";
            this.m_MapScpImportButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled_NotLit;
            this.m_MapScpImportButton.LabelText1 = "Zone Map";
            this.m_MapScpImportButton.LabelText2 = "SCP Type";
            this.m_MapScpImportButton.Location = new System.Drawing.Point(1, 230);
            this.m_MapScpImportButton.Name = "m_MapScpImportButton";
            this.m_MapScpImportButton.Position = Agilent.SA.AppCommon.SoftKeyPosition.Ext_Rt_2;
            this.m_MapScpImportButton.SelectedBooleanParameter = null;
            this.m_MapScpImportButton.SelectedDataParameter = null;
            this.m_MapScpImportButton.SelectedEnumParameter = null;
            this.m_MapScpImportButton.SelectedKeyState = false;
            this.m_MapScpImportButton.SupplementalText = "(Supplemental)";
            this.m_MapScpImportButton.SupplementalText2 = "(Supplemental2)";
            this.m_MapScpImportButton.TabIndex = 5;
            this.m_MapScpImportButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_MapScpImportButton.UserEnabled = false;
            // 
            // SoappImportPanel
            // 
            this.Controls.Add(this.m_MapScpImportButton);
            this.Controls.Add(this.m_MapOmfImportButton);
            this.Controls.Add(this.m_captureBufferBtn);
            this.Name = "SoappImportPanel";
            this.Size = new System.Drawing.Size(156, 695);
            this.ResumeLayout(false);

        }
        #endregion

    }

}
