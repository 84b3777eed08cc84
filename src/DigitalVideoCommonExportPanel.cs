/*
 * A soft-key panel that lets the user choose what kind of data to export (measurement results,
 * channel table, capture buffer or amplitude correction) and then exports it when Save As is
 * pressed. The constructor builds the one-of-N key list and wires click handlers. Each handler
 * stores the choice in m_dataFileType and calls UpdateDataFileTypeSelectKey to light the matching
 * key. OnClickSaveAs turns m_dataFileType into a DataContainerType for the save/recall service and
 * then steps back to the previous panel. While the panel is the active context it listens to the
 * IsCaptureBufferValid parameter and updates the keys on the UI thread, falling back to
 * measurement results when the buffer becomes invalid.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Agilent.SA.Utils;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files.Common;
using Agilent.SA.Serialize;
using Keysight.SA.Data;
using Keysight.Ccl.Api;

namespace Agilent.SA.Measurements
{
    [DesignerCategory("")]
    public class DigitalVideoCommonExportPanel : ExportDataBasePanel
    {

        #region declaration
        // Controls
        protected OneOfNSelectionButton m_measResultBtn;
        /// <summary>
        /// Added to the key list and given a click handler only when the application implements
        /// IIQCaptureApplication; otherwise it is hidden.
        /// </summary>
        protected OneOfNSelectionButton m_captureBufferBtn;
        protected OneOfNSelectionButton m_ChanPlanBtn;

        // Conditional controls
        protected IApplication m_application;

        // Enables/conditions
        protected IBooleanParameter m_isCaptureBufferValid;

        // Event handlers
        protected EventHandler m_isCaptureBufferValidValueChangedEvent;

        private System.ComponentModel.Container components = null;
        #endregion

        /// <summary>
        /// Builds the panel with no application, so the amplitude correction key is not added to
        /// the list and the capture buffer key is hidden.
        /// </summary>
        public DigitalVideoCommonExportPanel(IDataDictionary data)
            : this(data, null)
        {
        }

        public DigitalVideoCommonExportPanel(IDataDictionary data, IApplication application)
            : base(data)
        {
            m_application = application;
            // Only looks up the parameter and creates the handler; the handler is not attached
            // until SubscribeEvents runs on activation.
            BindParameterAndCreateEvents();

            // A null result here decides that the capture buffer key is neither listed nor
            // clickable.
            IIQCaptureApplication appIQ = m_application as IIQCaptureApplication;
            InitializeComponent();

            // Initialize the buttons
            // The first button must be the AmplitudeCorretionBtn, since the click event assumes that it is.
            bool ampcorEnableFlag = m_application != null && (bool)m_application.DataDictionary["AmpcorLLAllowed"];
            // The amplitude correction key joins the selection list only when the application's
            // AmpcorLLAllowed entry is true.
            if (ampcorEnableFlag == true)
            {
                m_ampcorSelectBranchBtn.Visible = true;
                if (!m_oneOfNList.Contains(m_ampcorSelectBranchBtn))
                    m_oneOfNList.Add(m_ampcorSelectBranchBtn);
            }
            m_ampcorSelectBranchBtn.ButtonData = 1;

            // The Contains guards keep each key in the list at most once.
            if (!m_oneOfNList.Contains((SoftKey)m_ChanPlanBtn))
            {
                m_oneOfNList.Add((SoftKey)m_ChanPlanBtn);
            }

            if (!m_oneOfNList.Contains((SoftKey)m_measResultBtn))
            {
                m_oneOfNList.Add((SoftKey)m_measResultBtn);
            }

            if (appIQ != null)
            {
                if (!m_oneOfNList.Contains((SoftKey)m_captureBufferBtn))
                {
                    m_oneOfNList.Add((SoftKey)m_captureBufferBtn);
                }
            }

            // The list is handed to the base only after every key has been added, so it sees the
            // complete set.
            base.OneOfNButtonList = m_oneOfNList;

            // Add the click behaviors
            m_ampcorSelectBranchBtn.Click += new EventHandler(AmplitudeCorrectionBtn_Click);
            m_measResultBtn.Click += new EventHandler(MeasResultBtn_Click);
            m_ChanPlanBtn.Click += new EventHandler(ChanPlanBtn_Click);
            if (appIQ != null)
            {
                m_captureBufferBtn.Click += new EventHandler(CaputreBufferBtn_Click);
            }
            else
            {
                m_captureBufferBtn.Visible = false;
            }

            // Measurement results is the starting selection, and the refresh lights its key.
            m_dataFileType = DataFileType.MeasResult;
            UpdateDataFileTypeSelectKey();

            // The previous-context events reuse the same handlers, so coming back to this panel
            // resubscribes just as a normal activation does.
            this.ActiveContext += new EventHandler(OnActiveContext);
            this.InActiveContext += new EventHandler(OnInactiveContext);
            this.ActivePreviousContext += new EventHandler(OnActiveContext);
            this.InActivePreviousContext += new EventHandler(OnInactiveContext);
        }

        /// <summary>
        /// Bind to the storage
        /// </summary>
        private void BindParameterAndCreateEvents()
        {
            // When the parameter is absent this stays null, and SubscribeEvents and
            // UnsubscribeEvents skip it, so buffer validity is then not tracked.
            m_isCaptureBufferValid = m_data.SafeGet<IBooleanParameter>("IsCaptureBufferValid");
            if (m_isCaptureBufferValid != null)
            {
                // The handler is kept in a field so that UnsubscribeEvents removes the same
                // delegate instance that SubscribeEvents added.
                m_isCaptureBufferValidValueChangedEvent = new EventHandler(OnIsCaptureBufferValid_ValueChanged);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Creates the three keys of this panel and only repositions the inherited Save As and
        /// selected-key controls. Each SetChildIndex(…, 0) moves a control to the front, so the
        /// last one moved ends up on top.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_measResultBtn = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_captureBufferBtn = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_ChanPlanBtn = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.SuspendLayout();
            // 
            // m_saveAs
            // 
            this.m_saveAs.Location = new System.Drawing.Point(1, 610);
            this.m_saveAs.Position = Agilent.SA.AppCommon.SoftKeyPosition.Six;
            // 
            // m_selectedButton
            // 
            this.m_selectedButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.On;
            // 
            // m_measResultBtn
            // 
            this.m_measResultBtn.BoolEnabled = false;
            this.m_measResultBtn.BoolValue = false;
            this.m_measResultBtn.BranchContextInfo = null;
            this.m_measResultBtn.DataEnabled = false;
            this.m_measResultBtn.DataText = "DataText";
            this.m_measResultBtn.EnumEnabled = false;
            this.m_measResultBtn.EnumValue = null;
            this.m_measResultBtn.HelpContext = -1;
            this.m_measResultBtn.Hint = "";
            this.m_measResultBtn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_measResultBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Off;
            this.m_measResultBtn.LabelText1 = "Meas Results";
            this.m_measResultBtn.Location = new System.Drawing.Point(1, 325);
            this.m_measResultBtn.Name = "m_measResultBtn";
            this.m_measResultBtn.Position = Agilent.SA.AppCommon.SoftKeyPosition.Three;
            this.m_measResultBtn.SelectedBooleanParameter = null;
            this.m_measResultBtn.SelectedDataParameter = null;
            this.m_measResultBtn.SelectedEnumParameter = null;
            this.m_measResultBtn.SelectedKeyState = false;
            this.m_measResultBtn.SelectedStringParameter = null;
            this.m_measResultBtn.Size = new System.Drawing.Size(153, 81);
            this.m_measResultBtn.SupplementalText = "(Supplemental)";
            this.m_measResultBtn.SupplementalText2 = "(Supplemental2)";
            this.m_measResultBtn.TabIndex = 5;
            this.m_measResultBtn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_measResultBtn.UserEnabled = true;
            // 
            // m_captureBufferBtn
            // 
            this.m_captureBufferBtn.BoolEnabled = false;
            this.m_captureBufferBtn.BoolValue = false;
            this.m_captureBufferBtn.BranchContextInfo = null;
            this.m_captureBufferBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SelectButton;
            this.m_captureBufferBtn.DataEnabled = false;
            this.m_captureBufferBtn.DataText = "DataText";
            this.m_captureBufferBtn.EnumEnabled = false;
            this.m_captureBufferBtn.EnumValue = null;
            this.m_captureBufferBtn.HelpContext = -1;
            this.m_captureBufferBtn.Hint = "";
            this.m_captureBufferBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Off;
            this.m_captureBufferBtn.LabelText1 = "Capture";
            this.m_captureBufferBtn.LabelText2 = "Buffer";
            this.m_captureBufferBtn.Location = new System.Drawing.Point(1, 420);
            this.m_captureBufferBtn.Name = "m_captureBufferBtn";
            this.m_captureBufferBtn.Position = Agilent.SA.AppCommon.SoftKeyPosition.Four;
            this.m_captureBufferBtn.SelectedBooleanParameter = null;
            this.m_captureBufferBtn.SelectedDataParameter = null;
            this.m_captureBufferBtn.SelectedEnumParameter = null;
            this.m_captureBufferBtn.SelectedKeyState = false;
            this.m_captureBufferBtn.SelectedStringParameter = null;
            this.m_captureBufferBtn.Size = new System.Drawing.Size(153, 81);
            this.m_captureBufferBtn.SupplementalText = "(Supplemental)";
            this.m_captureBufferBtn.SupplementalText2 = "(Supplemental2)";
            this.m_captureBufferBtn.TabIndex = 2;
            this.m_captureBufferBtn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_captureBufferBtn.UserEnabled = true;
            // 
            // m_ChanPlanBtn
            // 
            this.m_ChanPlanBtn.BoolEnabled = false;
            this.m_ChanPlanBtn.BoolValue = false;
            this.m_ChanPlanBtn.BranchContextInfo = null;
            this.m_ChanPlanBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.ImmediateButton;
            this.m_ChanPlanBtn.DataEnabled = false;
            this.m_ChanPlanBtn.DataText = "DataText";
            this.m_ChanPlanBtn.EnumEnabled = false;
            this.m_ChanPlanBtn.EnumValue = null;
            this.m_ChanPlanBtn.HelpContext = -1;
            this.m_ChanPlanBtn.Hint = "";
            this.m_ChanPlanBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Off;
            this.m_ChanPlanBtn.LabelText1 = "Channel Table";
            this.m_ChanPlanBtn.Location = new System.Drawing.Point(1, 420);
            this.m_ChanPlanBtn.Name = "m_ChanPlanBtn";
            this.m_ChanPlanBtn.Position = Agilent.SA.AppCommon.SoftKeyPosition.Two;
            this.m_ChanPlanBtn.SelectedBooleanParameter = null;
            this.m_ChanPlanBtn.SelectedDataParameter = null;
            this.m_ChanPlanBtn.SelectedEnumParameter = null;
            this.m_ChanPlanBtn.SelectedKeyState = false;
            this.m_ChanPlanBtn.SelectedStringParameter = null;
            this.m_ChanPlanBtn.Size = new System.Drawing.Size(153, 81);
            this.m_ChanPlanBtn.SupplementalText = "(Supplemental)";
            this.m_ChanPlanBtn.SupplementalText2 = "(Supplemental2)";
            this.m_ChanPlanBtn.TabIndex = 2;
            this.m_ChanPlanBtn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_ChanPlanBtn.UserEnabled = true;
            // 
            // DigitalVideoCommonExportPanel
            // 
            this.Controls.Add(this.m_captureBufferBtn);
            this.Controls.Add(this.m_measResultBtn);
            this.Controls.Add(this.m_ChanPlanBtn);
            this.Name = "DigitalVideoCommonExportPanel";
            this.Size = new System.Drawing.Size(156, 695);
            this.Controls.SetChildIndex(this.m_selectedButton, 0);
            this.Controls.SetChildIndex(this.m_saveAs, 0);
            this.Controls.SetChildIndex(this.m_measResultBtn, 0);
            this.Controls.SetChildIndex(this.m_captureBufferBtn, 0);
            this.Controls.SetChildIndex(this.m_ChanPlanBtn, 0);
            this.ResumeLayout(false);
        }
        #endregion

        #region Event Handlers for the panel
        /// <summary>
        /// Each click handler records the chosen type and refreshes the keys; the export itself
        /// waits for Save As.
        /// </summary>
        private void AmplitudeCorrectionBtn_Click(object sender, EventArgs e)
        {
            m_dataFileType = DataFileType.AmplitudeCorrection;
            UpdateDataFileTypeSelectKey();
        }

        private void MeasResultBtn_Click(object sender, EventArgs e)
        {
            m_dataFileType = DataFileType.MeasResult;
            UpdateDataFileTypeSelectKey();
        }

        private void CaputreBufferBtn_Click(object sender, EventArgs e)
        {
            m_dataFileType = DataFileType.CaptureBuffer;
            UpdateDataFileTypeSelectKey();
        }

        private void ChanPlanBtn_Click(object sender, EventArgs e)
        {
            m_dataFileType = DataFileType.ChanPlanStruct;
            UpdateDataFileTypeSelectKey();
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Turns every listed key Off and then turns On the one matching m_dataFileType, storing
        /// its label as the selected text. For example, CaptureBuffer gives "Capture" + " " +
        /// "Buffer" = "Capture Buffer", while amplitude correction joins LabelText2 with
        /// SupplementalText. A type that matches no branch leaves all keys Off and the text
        /// unchanged.
        /// </summary>
        protected virtual void UpdateDataFileTypeSelectKey()
        {
            for (int i = 0; i < m_oneOfNList.Count; i++)
            {
                SoftKey key = (SoftKey)m_oneOfNList[i];
                key.KeyState = SoftKeyStates.Off;
            }

            if (m_dataFileType == DataFileType.MeasResult)
            {
                m_measResultBtn.KeyState = SoftKeyStates.On;
                m_selectedButtonText = m_measResultBtn.LabelText1;
            }
            else if (m_dataFileType == DataFileType.CaptureBuffer)
            {
                m_captureBufferBtn.KeyState = SoftKeyStates.On;
                m_selectedButtonText = m_captureBufferBtn.LabelText1 + " " + m_captureBufferBtn.LabelText2;
            }
            else if (m_dataFileType == DataFileType.AmplitudeCorrection)
            {
                m_ampcorSelectBranchBtn.KeyState = SoftKeyStates.On;
                m_selectedButtonText = m_ampcorSelectBranchBtn.LabelText2 + " " + m_ampcorSelectBranchBtn.SupplementalText;
            }
            else if (m_dataFileType == DataFileType.ChanPlanStruct)
            {
                m_ChanPlanBtn.KeyState = SoftKeyStates.On;
                m_selectedButtonText = m_ChanPlanBtn.LabelText1;
            }

        }
        /// <summary>
        /// Maps the selection to a container type. ChanPlanStruct exports as ChanPlan, and
        /// amplitude correction also passes GetInputCorrectionId(). If there is no save/recall
        /// service, nothing is exported but the panel still steps back.
        /// </summary>
        protected override void OnClickSaveAs(object sender, System.EventArgs e)
        {
            if (m_saveRecallService != null)
            {
                if (m_dataFileType == DataFileType.MeasResult)
                {
                    m_saveRecallService.ExportAsDataToFile(DataContainerType.MeasResult);
                }
                else if (m_dataFileType == DataFileType.CaptureBuffer)
                {
                    m_saveRecallService.ExportAsDataToFile(DataContainerType.CaptureBuffer);
                }
                else if (m_dataFileType == DataFileType.AmplitudeCorrection)
                {
                    m_saveRecallService.ExportAsDataToFile(DataContainerType.AmplitudeCorrection, GetInputCorrectionId());
                }
                else if (m_dataFileType == DataFileType.ChanPlanStruct)
                {
                    m_saveRecallService.ExportAsDataToFile(DataContainerType.ChanPlan);
                }
            }

            // After the export the parent container returns to the previous panel, provided the
            // parent is a SoftPanelContainer.
            SoftPanelContainer spc = this.ParentControl as SoftPanelContainer;
            if (spc != null)
            {
                spc.Previous();
            }

        }

        /// <summary>
        /// On activation, the amplitude correction key is usable only when the current measurement
        /// is CHP or SEM. In any other measurement it is disabled, shown as Unavailable, and its
        /// clicks go to OnCorrDisabledClick.
        /// </summary>
        private void OnActiveContext(object sender, System.EventArgs e)
        {
            // enable button only available in CHP or SEM
            m_ampcorSelectBranchBtn.UserEnabled = true;
            if ((m_application.CurrentMeasurement == m_application.GetMeasurement("CHP")) ||
                (m_application.CurrentMeasurement == m_application.GetMeasurement("SEM")))
            {
                m_ampcorSelectBranchBtn.Enabled = true;
                m_ampcorSelectBranchBtn.DisabledClick -= OnCorrDisabledClick;
            }
            else
            {
                m_ampcorSelectBranchBtn.Enabled = false;
                m_ampcorSelectBranchBtn.KeyState = SoftKeyStates.Unavailable;
                m_ampcorSelectBranchBtn.DisabledClick += OnCorrDisabledClick;
            }
            
            IIQCaptureMeasurement appIQMeas = null;
            if (m_application != null)
                appIQMeas = m_application.CurrentMeasurement as IIQCaptureMeasurement;

            // The capture buffer key is enabled only when the current measurement implements
            // IIQCaptureMeasurement.
            if (appIQMeas != null)
            {
                m_captureBufferBtn.Enabled = true;
            }
            else
            {
                m_captureBufferBtn.Enabled = false;
            }

           // make the controls match the model
           UpdateDataFileTypeSelectKey();

            // Subscribe to the changes in each of the data items
            SubscribeEvents();

            // Set help context of Meas Results key
            string measScpiName = m_application.CurrentMeasurement.ScpiName;
            // The help context is looked up by the measurement's SCPI name, and
            // MeasResultHelpMapID is used when the name is not in the table.
            if (_measResultKeyHelpContextDic.ContainsKey(measScpiName))
            {
                m_measResultBtn.HelpContext = _measResultKeyHelpContextDic[measScpiName];
            }
            else
            {
                m_measResultBtn.HelpContext = MeasResultHelpMapID;
            }
        }

        /// <summary>
        /// Detaches the validity handler so that changes made while the panel is inactive do not
        /// touch its keys.
        /// </summary>
        protected void OnInactiveContext(object sender, System.EventArgs e)
        {
            // Unsubscribe to the changes in each of the data items
            UnsubscribeEvents();
        }

        /// <summary>
        /// The value is read on the thread that raised the change and captured in the lambda, and
        /// SafeBeginInvoke queues the key update onto the UI thread.
        /// </summary>
        protected void OnIsCaptureBufferValid_ValueChanged(object sender, System.EventArgs e)
        {
            // Handle this on the UI thread.
            bool isCaptureBuffValid = m_isCaptureBufferValid.Value;
            this.SafeBeginInvoke(new MethodInvoker(() => UpdateDataSourceSelection(isCaptureBuffValid)));
        }

        protected delegate void CaptureBufferValidDelegate(bool isCaptureBuffValid);

        /// <summary>
        /// When the buffer becomes invalid the selection is forced back to measurement results, so
        /// the selection never stays on a disabled key. When it becomes valid, the current
        /// selection is kept.
        /// </summary>
        protected void UpdateDataSourceSelection(bool isCaptureBuffValid)
        {
            if (isCaptureBuffValid)
            {
                m_captureBufferBtn.Enabled = true;
                UpdateDataFileTypeSelectKey();
            }
            else
            {
                m_captureBufferBtn.Enabled = false;
                m_dataFileType = DataFileType.MeasResult;
                UpdateDataFileTypeSelectKey();
            }
        }

        /// <summary>
        /// Subscribes to events that we care about.
        /// </summary>
        protected void SubscribeEvents()
        {
            if (m_isCaptureBufferValid != null)
            {
                m_isCaptureBufferValid.AfterValueChanged += m_isCaptureBufferValidValueChangedEvent;
            }
        }

        /// <summary>
        /// Unsubscribes to events that we care about.
        /// </summary>
        protected void UnsubscribeEvents()
        {
            if (m_isCaptureBufferValid != null)
            {
                m_isCaptureBufferValid.AfterValueChanged -= m_isCaptureBufferValidValueChangedEvent;
            }
        }

        /// <summary>
        /// Refreshing on every paint keeps the key states in line with m_dataFileType, even after
        /// other code has changed them.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            UpdateDataFileTypeSelectKey();
        }

        #endregion

        /// <summary>
        /// Reached through DisabledClick when the amplitude correction key is pressed outside CHP
        /// or SEM. It posts a settings-conflict error saying the measurement is not available.
        /// </summary>
        protected void OnCorrDisabledClick(object sender, EventArgs e)
        {
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, CommonResources.Common_MeasurementNotAvailable);
        }

        #region Properties

        /// <summary>
        /// Gets or sets the help map ID for Meas Results key
        /// </summary>
        public int MeasResultHelpMapID { get; set; }

        /// <summary>
        /// Exposes the capture buffer key to code outside the panel.
        /// </summary>
        public OneOfNSelectionButton CaptureBufferBtn
        {
            get
            {
                return m_captureBufferBtn;
            }
        }

        public OneOfNSelectionBranchButton AmpCorSelectBtn
        {
            get 
            {
                return m_ampcorSelectBranchBtn; 
            }
        }

        public OneOfNSelectionButton ChanPlanBtn
        {
            get { return m_ChanPlanBtn; }
        }

        /// <summary>
        /// Returns the same list that the constructor handed to the base as OneOfNButtonList.
        /// </summary>
        public OneOfNButtonCollection ButtonCollection
        {
            get { return m_oneOfNList; }
        }

        #endregion
    }
}
