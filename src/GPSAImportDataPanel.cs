/*
 * Lets the user choose what kind of data to import (trace, limit line, correction, FMT I/Q record
 * or correction group) and then hands the request to the save/recall service. The constructor
 * decides which soft keys join the one-of-N list from data dictionary flags and the current
 * measurement. Each button click clears the other keys and sets m_dataFileType, and OnClickOpen
 * switches on that field to pick the container type and index. The trace branch panel and the
 * limit panel are created lazily on first activation. The trace number stays in sync both ways
 * between the trace key's supplemental text and the measurement's SelectedTrace parameter, whose
 * change handler is attached on activation and detached on deactivation and dispose.
 */
#region Using directives

using System;
using Agilent.SA.InstInterfaces;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Diagnostics;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog.files;
using Agilent.SA.Application.ResourceCatalog.files.Common;
using Agilent.SA.AppCommon;
using Agilent.SA.Serialize;
using Agilent.SA.Types;
using Agilent.SA.GPSA;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;
using Agilent.SA.Instrument.Shared;
using Keysight.SA.Data;

#endregion

namespace Agilent.SA.Measurements
{
	/// <summary>
	/// This panel contains panels that let the user chose options for importing data.
	/// "Correction" instantiates a branch that selects which correction to use
	///  followed by the actual import data panel. "Trace" instantiates a panel 
	///  where the user selects a trace to import. 
	/// </summary>
	[DesignerCategory("")]
	public class GPSAImportDataPanel : ImportDataBasePanel
	{
		#region Members

		/// <summary>
		/// Holds designer components, released in Dispose when disposing is true.
		/// </summary>
		private System.ComponentModel.Container components;

		/// <summary>
		/// SoftKey which pops up the ImportTracePanel where the user selects
		/// the trace for import.
		/// </summary>
		protected OneOfNSelectionBranchButton m_traceBtn;

        /// <summary>
        /// SoftKey which pops up the panel where the user selects
        /// the limit for import.
        /// </summary>
        protected OneOfNSelectionBranchButton m_limitBtn;
        /// <summary>
        /// m_fmtBtn is shown only for the RTSA measurement and m_ampCorGroupBtn only when the
        /// platform database reports EMC support.
        /// </summary>
        protected OneOfNSelectionButton m_fmtBtn, m_ampCorGroupBtn;

		/// <summary>
		/// Stays null until the first activation, when InitializeTracePanel fetches it from the
		/// container's panel provider.
		/// </summary>
		private ImportTracePanel m_tracePanel = null;
		private Agilent.SA.GPSA.OneOfNSelectionPanel m_limitPanel = null;
		protected IApplication m_app = null;
        /// <summary>
        /// Created by BindLimit with value 1; it is one-based, and OnClickOpen subtracts one before
        /// importing.
        /// </summary>
        IIntParameter m_selectedLimit = null;

		// Used by the MultiTraceAmpcorBranchPanel to tell the import softkey
		// which trace user selected to import from
		protected int m_traceNum = -1;
        /// <summary>
        /// The measurement's selected trace, used as the source for the trace key's label.
        /// </summary>
        protected IIntParameter m_selectedTrace = null;

        #endregion

		#region Constructor
        /// <summary>
        /// The unboxing cast on AmpcorLLAllowed throws if the entry is missing or not a bool. The
        /// order of the m_oneOfNList additions follows the keys' enable conditions, and keys left
        /// out are also hidden.
        /// </summary>
        public GPSAImportDataPanel(IDataDictionary data, IApplication app, IMeasurement meas) : base(data)
		{
			this.m_app = app;
			InitializeComponent();
            bool ampcorLLAllowed = (bool)m_app.DataDictionary["AmpcorLLAllowed"];

            m_oneOfNList.Add(m_traceBtn);
            if (ampcorLLAllowed)
            {
                m_oneOfNList.Add(m_limitBtn);
            }
            else
            {
                m_limitBtn.Visible = false;
            }

            // RTSA forces the trace key enabled and visible, and it is the only case in which the
            // FMT key joins the list.
            if (IsRTSA())
            {
                m_traceBtn.Enabled = m_traceBtn.Visible = m_fmtBtn.Visible = true;
                m_oneOfNList.Add(m_fmtBtn);
            }
            else
            {
                m_fmtBtn.Visible = false;
            }

            Hashtable platformDatabase = m_data.SafeGet<Hashtable>("PlatformDatabase");
            bool EMCSupportAvail = platformDatabase.SafeGet<bool>("EMCSupportAvail");
            m_ampCorGroupBtn.Visible = EMCSupportAvail;
            if (EMCSupportAvail)
                m_oneOfNList.Add(m_ampCorGroupBtn);

			this.m_app = app;

            if (ampcorLLAllowed)
            {
                this.m_ampcorSelectBranchBtn.Visible = true;

                // Keeps the correction branch key from being added to the list twice.
                if (!this.m_oneOfNList.Contains(this.m_ampcorSelectBranchBtn))
                    m_oneOfNList.Add(this.m_ampcorSelectBranchBtn);
            }

            m_ampcorSelectBranchBtn.ButtonData = 1;
            m_selectedTrace = meas.DataDictionary["SelectedTrace"] as IIntParameter;
            // The starting selection is the trace key, matching the Trace file type set below.
            m_selectedButton = m_traceBtn;
            UpdateTraceBtnLabel();

			// Set default file type for import trace
			m_dataFileType = DataFileType.Trace;

            // The same handlers serve the current and previous-context events, so the trace
            // subscription is also renewed when the user returns from a branch panel.
            base.ActiveContext += new EventHandler(OnActiveContext);
            base.ActivePreviousContext += new EventHandler(OnActiveContext);
            base.InActiveContext += new EventHandler(OnInActiveContext);
            base.InActivePreviousContext += new EventHandler(OnInActiveContext);
            m_traceBtn.HelpContext = 3480;
            m_limitBtn.HelpContext = 3482;
		}

        /// <summary>
        /// Detaches the label update while the panel is inactive; removing a handler that was never
        /// added is a no-op in C#.
        /// </summary>
        void OnInActiveContext(object sender, EventArgs e)
        {
            m_selectedTrace.AfterValueChanged -= OnSelectedTraceChanged;
        }

        /// <summary>
        /// Falls back to "1" when the measurement has no SelectedTrace parameter; the selected text
        /// is the key label, a space and the number.
        /// </summary>
        protected virtual void UpdateTraceBtnLabel()
        {
            m_traceBtn.SupplementalText = m_selectedTrace != null ? m_selectedTrace.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) : "1";
            m_selectedButtonText = m_traceBtn.LabelText1 + " " + m_traceBtn.SupplementalText;
        }
        #endregion

		#region Clean up
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed cleanup runs only on an explicit Dispose, not from a finalizer.
			if(disposing)
			{
                m_selectedTrace.AfterValueChanged -= OnSelectedTraceChanged;
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GPSAImportDataPanel));
            // 
            // m_traceBtn
            // 
            this.m_traceBtn = new OneOfNSelectionBranchButton();
            // 
            // m_limitBtn
            // 
            this.m_limitBtn = new OneOfNSelectionBranchButton();
            // 
            // m_fmtBtn
            // 
            this.m_fmtBtn = new OneOfNSelectionButton();
            // 
            // m_ampCorGroupBtn
            // 
            this.m_ampCorGroupBtn = new OneOfNSelectionButton();
            this.SuspendLayout();
            // 
            // m_open
            // 
            resources.ApplyResources(this.m_open, "m_open");

            // 
            // m_traceBtn
            // 
            this.m_traceBtn.BoolEnabled = false;
            this.m_traceBtn.BoolValue = false;
            this.m_traceBtn.ButtonStyle = BranchStyle.ActivateBranchSequential;
            this.m_traceBtn.DataEnabled = false;
            this.m_traceBtn.DataText = "DataText";
            this.m_traceBtn.EnumEnabled = false;
            this.m_traceBtn.EnumValue = null;
            this.m_traceBtn.HelpContext = -1;
            this.m_traceBtn.Hint = "";
            resources.ApplyResources(this.m_traceBtn, "m_trace");
            this.m_traceBtn.IndirectText = null;
            this.m_traceBtn.KeyState = SoftKeyStates.None;
            this.m_traceBtn.Name = "m_trace";
            this.m_traceBtn.Position = SoftKeyPosition.LowerKey1;
            this.m_traceBtn.SelectedBooleanParameter = null;
            this.m_traceBtn.SelectedDataParameter = null;
            this.m_traceBtn.SelectedEnumParameter = null;
            this.m_traceBtn.SelectedKeyState = false;
            this.m_traceBtn.SupplementalText2 = null;
            this.m_traceBtn.TextAlignment = ContentAlignment.MiddleRight;
            this.m_traceBtn.UserEnabled = true;
            this.m_traceBtn.Click += new EventHandler(this.m_trace_Click);
            // 
            // m_limitBtn
            // 
            this.m_limitBtn.BoolEnabled = false;
            this.m_limitBtn.BoolValue = false;
            this.m_limitBtn.ButtonStyle = BranchStyle.ActivateBranchSequential;
            this.m_limitBtn.DataEnabled = false;
            this.m_limitBtn.DataText = "DataText";
            this.m_limitBtn.EnumEnabled = false;
            this.m_limitBtn.EnumValue = null;
            this.m_limitBtn.HelpContext = -1;
            this.m_limitBtn.Hint = "";
            resources.ApplyResources(this.m_limitBtn, "m_limit");
            this.m_limitBtn.IndirectText = null;
            this.m_limitBtn.KeyState = SoftKeyStates.None;
            this.m_limitBtn.Name = "m_limit";
            this.m_limitBtn.Position = SoftKeyPosition.LowerKey2;
            this.m_limitBtn.SelectedBooleanParameter = null;
            this.m_limitBtn.SelectedDataParameter = null;
            this.m_limitBtn.SelectedEnumParameter = null;
            this.m_limitBtn.SelectedKeyState = false;
            this.m_limitBtn.SupplementalText2 = null;
            this.m_limitBtn.TextAlignment = ContentAlignment.MiddleRight;
            this.m_limitBtn.UserEnabled = false;
            this.m_limitBtn.Click += new EventHandler(this.m_limit_Click);
            // 
            // m_fmtBtn
            // 
            this.m_fmtBtn.BoolEnabled = false;
            this.m_fmtBtn.BoolValue = false;
            this.m_fmtBtn.BranchContextInfo = null;
            this.m_fmtBtn.DataEnabled = false;
            this.m_fmtBtn.DataText = "DataText";
            this.m_fmtBtn.EnumEnabled = false;
            this.m_fmtBtn.EnumValue = null;
            this.m_fmtBtn.HelpContext = 51002;
            this.m_fmtBtn.Hint = "";
            resources.ApplyResources(this.m_fmtBtn, "m_fmtBtn");
            this.m_fmtBtn.KeyState = SoftKeyStates.None;
            this.m_fmtBtn.Name = "m_fmtBtn";
            this.m_fmtBtn.Position = SoftKeyPosition.LowerKey5;
            this.m_fmtBtn.SelectedBooleanParameter = null;
            this.m_fmtBtn.SelectedDataParameter = null;
            this.m_fmtBtn.SelectedEnumParameter = null;
            this.m_fmtBtn.SelectedKeyState = false;
            this.m_fmtBtn.SelectedStringParameter = null;
            this.m_fmtBtn.TextAlignment = ContentAlignment.MiddleRight;
            this.m_fmtBtn.UserEnabled = false;
            this.m_fmtBtn.LabelText1 = "FMT";
            this.m_fmtBtn.Click += new EventHandler(this.FMTBtn_Click);
            // 
            // m_ampCorGroupBtn
            // 
            this.m_ampCorGroupBtn.BoolEnabled = false;
            this.m_ampCorGroupBtn.BoolValue = false;
            this.m_ampCorGroupBtn.BranchContextInfo = null;
            this.m_ampCorGroupBtn.DataEnabled = false;
            this.m_ampCorGroupBtn.DataText = "DataText";
            this.m_ampCorGroupBtn.EnumEnabled = false;
            this.m_ampCorGroupBtn.EnumValue = null;
            this.m_ampCorGroupBtn.HelpContext = 44364;
            this.m_ampCorGroupBtn.Hint = "";
            resources.ApplyResources(this.m_ampCorGroupBtn, "m_ampCorGroupBtn");
            this.m_ampCorGroupBtn.KeyState = SoftKeyStates.None;
            this.m_ampCorGroupBtn.Name = "m_ampCorGroupBtn";
            this.m_ampCorGroupBtn.Position = SoftKeyPosition.LowerKey3;
            this.m_ampCorGroupBtn.SelectedBooleanParameter = null;
            this.m_ampCorGroupBtn.SelectedDataParameter = null;
            this.m_ampCorGroupBtn.SelectedEnumParameter = null;
            this.m_ampCorGroupBtn.SelectedKeyState = false;
            this.m_ampCorGroupBtn.SelectedStringParameter = null;
            this.m_ampCorGroupBtn.TextAlignment = ContentAlignment.MiddleRight;
            this.m_ampCorGroupBtn.UserEnabled = false;
            m_ampCorGroupBtn.LabelText1 = "Correction";
            m_ampCorGroupBtn.LabelText2 = "Group";
            m_ampCorGroupBtn.ButtonStyle = ImmediateActionStyle.NoExit;
            m_ampCorGroupBtn.Click += new EventHandler(AmpCorGroupBtn_Click);

            // 
            // GPSAImportDataPanel
            // 
            // Add buttons
            this.Controls.Add(this.m_limitBtn);
            this.Controls.Add(this.m_traceBtn);
            this.Controls.Add(this.m_fmtBtn);
            this.Controls.Add(this.m_ampCorGroupBtn);

            this.Name = "GPSAImportDataPanel";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.GPSAImportDataPanel_Load);

            // 
            // GPSAImportDataPanel
            // 
            base.Controls.SetChildIndex(this.m_open, 0);
            base.Controls.SetChildIndex(this.m_traceBtn, 0);
            base.Controls.SetChildIndex(this.m_limitBtn, 0);
            base.Controls.SetChildIndex(this.m_fmtBtn, 0);
            base.Controls.SetChildIndex(this.m_ampCorGroupBtn, 0);
            this.ResumeLayout(false);
        }
		#endregion
        bool IsRTSA()
        {
            // Compares the measurement's SCPI name exactly, so the match is case-sensitive.
            return m_app.CurrentMeasurement.ScpiName == "RTSA";
        }
        #region private methods
        private void m_trace_Click(object sender, System.EventArgs e)
		{
            // Clears the other keys before recording the trace choice, so only one key shows as
            // pressed.
            UnselectAllExcept(m_traceBtn);
            OnTraceButtonClicked();
			m_dataFileType = DataFileType.Trace;
        }
        /// <summary>
        /// Entries that are not SoftKeys are skipped, and the given key keeps whatever state it
        /// already has.
        /// </summary>
        private void UnselectAllExcept(SoftKey btn)
        {
            for (int i = 0; i < m_oneOfNList.Count; i++)
            {
                SoftKey lEle = m_oneOfNList[i] as SoftKey;
                if (lEle != null)
                {
                    if (!lEle.Equals(btn))
                    {
                        lEle.SelectedKeyState = false;
                        lEle.KeyState = SoftKeyStates.None;
                    }
                }
            }
        }

        protected virtual void OnTraceButtonClicked()
        {
            // Bring up Trace panel when we drill in on branch button
            this.m_selectedButton = m_traceBtn;
            // Passes the current trace number to the branch panel so it opens with that trace
            // highlighted.
            m_tracePanel.SelectedButtonId = this.SelectedTrace;
        }

        private void m_limit_Click(object sender, System.EventArgs e)
        {
            UnselectAllExcept(m_limitBtn);

            this.m_selectedButton = this.m_limitBtn;
            // Copies the shared limit parameter's value onto the key; m_selectedLimit exists only
            // after BindLimit has run on first activation.
            m_limitBtn.ButtonData = m_selectedLimit.Value;

            // Set default file type for Limit
            this.m_dataFileType = DataFileType.Limit;
        }

        private void FMTBtn_Click(object sender, EventArgs e)
        {
            UnselectAllExcept(m_fmtBtn);

            // These explicit resets also cover keys that were never added to m_oneOfNList, such as
            // the limit key when limits are not allowed, which UnselectAllExcept would not reach.
            m_traceBtn.SelectedKeyState = false;
            m_traceBtn.KeyState = SoftKeyStates.None;
            m_limitBtn.SelectedKeyState = false;
            m_limitBtn.KeyState = SoftKeyStates.None;
            m_ampCorGroupBtn.SelectedKeyState = false;
            m_ampCorGroupBtn.KeyState = SoftKeyStates.None;
            this.m_selectedButton = this.m_fmtBtn;

            // Set default file type for FMT
            this.m_dataFileType = DataFileType.IqFile;
        }

        private void AmpCorGroupBtn_Click(object sender, EventArgs e)
        {
            UnselectAllExcept(m_ampCorGroupBtn);

            // As with FMT, this clears keys that may be outside m_oneOfNList.
            this.m_traceBtn.SelectedKeyState = false;
            this.m_traceBtn.KeyState = SoftKeyStates.None;
            this.m_limitBtn.SelectedKeyState = false;
            this.m_limitBtn.KeyState = SoftKeyStates.None;
            this.m_fmtBtn.SelectedKeyState = false;
            this.m_fmtBtn.KeyState = SoftKeyStates.None;
            this.m_selectedButton = this.m_ampCorGroupBtn;

            // Set default file type for AmpCorGoup
            this.m_dataFileType = DataFileType.AmpCorGroup;
        }

		protected virtual int SelectedTrace
		{
			get
			{
                // Only the last character of the supplemental text is parsed, so for example "3"
                // yields trace 3.
                return int.Parse(m_traceBtn.SupplementalText[m_traceBtn.SupplementalText.Length - 1].ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
		}

		private void OnCorrDisabledClick(object sender, System.EventArgs e)
		{
			// Reports the "direction cannot be completed" application error through the message
			// service.
			IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            msgService.PostErrorMsg(ScpiStatusNumber.ApplicationErrorDirectionCannotBeCompleted, CommonResources.CommonResources_DIRECTION_CANNOT_COMPLETE);
		}

		/// <summary>
		/// Handler for the "Open..." SoftKey. Tells the SaveRecall service to "Import data from file"
		/// with the data type that belongs to the selected SoftKey: the selected correction,
		/// the selected limit, the FMT data record, the correction group, or else the selected trace.
		/// Afterwards the panel goes one level up.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void OnClickOpen(object sender, System.EventArgs e)
		{
            // In help mode the click neither imports nor navigates back.
            if (AppHelpProvider.State)
                return; // app is in help mode.

            bool isImportSuccessful = false;

            // Without a save/recall service the import is skipped, but the panel still navigates
            // back below.
            if (m_saveRecallService != null)
            {
                switch (this.m_dataFileType)
                {
                    // Both correction kinds take their container type and index from the base
                    // panel's getters.
                    case DataFileType.Ampcor:
                        isImportSuccessful = m_saveRecallService.ImportDataFromFile(this.GetInputCorrectionType(),
                            this.GetInputCorrectionId());
                        break;

                    case DataFileType.MPAdapterAmpcor:
                        isImportSuccessful = m_saveRecallService.ImportDataFromFile(this.GetInputCorrectionType(),
                            this.GetInputCorrectionId());
                        break;

                    // Any file type not listed falls through to a trace import of the trace shown
                    // on the trace key.
                    case DataFileType.Trace:
                    default:
                        isImportSuccessful = m_saveRecallService.ImportDataFromFile(DataContainerType.Trace, this.SelectedTrace);
                        break;

                    case DataFileType.IqFile:
                        isImportSuccessful = m_saveRecallService.ImportDataFromFile(DataContainerType.IqDataRecord, 0);
                        break;
                    // The correction group import asks for confirmation first; Cancel skips the
                    // import but the panel still goes back.
                    case DataFileType.AmpCorGroup:
                        if (MessageBox.Show(CorrGroupImportInfoString(), ImportAmpCorGroupInfoHeader(), 
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.OK)
                            isImportSuccessful = m_saveRecallService.ImportDataFromFile(DataContainerType.AmpcorGroup, 0);
                        break;
                    case DataFileType.Limit:
                        // The limit shown to the user is one-based and the service index is
                        // zero-based, so Limit 1 imports index 0.
                        isImportSuccessful = base.m_saveRecallService.ImportDataFromFile(DataContainerType.LimitLine, m_selectedLimit.Value - 1);
                        break;
                }
            }

            // Navigation runs whatever the import result, because isImportSuccessful is not
            // checked.
            SoftPanelContainer panelContainer = this.ParentControl as SoftPanelContainer;
            if (panelContainer != null)
                // Go one level up from this panel, back to the Measurement Setup panel.
                panelContainer.Previous();
        }

        private string CorrGroupImportInfoString()
        {
            // The resource string is formatted with the platform line break as its argument.
            return string.Format(Agilent.SA.Application.MessageResource.MsgCorrGroupImport,
                                Environment.NewLine);
        }

        private string ImportAmpCorGroupInfoHeader()
        {
            return Agilent.SA.Application.MessageResource.MsgCorrGroupImportHeader;
        }

        protected virtual void OnChangedImportTrace(object sender, EventArgs e) 
        {
            // The trace panel passes the chosen trace number as a boxed int in sender, and that
            // number becomes the key's supplemental text.
            m_traceBtn.SupplementalText = Convert.ToString(sender, System.Globalization.CultureInfo.InvariantCulture);
            m_selectedButtonText = m_traceBtn.LabelText1 + " " + m_traceBtn.SupplementalText;

            // Writing only when the value differs avoids raising a change event for an unchanged
            // value, which would echo back through OnSelectedTraceChanged.
            if(m_selectedTrace.Value != (int)sender)
                m_selectedTrace.Value = (int)sender;
        }

        protected virtual void OnSelectedTraceChanged(object sender, EventArgs e)
        {
            // Refreshes the label only when its text differs from the sender's invariant string
            // form.
            if(m_traceBtn.SupplementalText != Convert.ToString(sender, System.Globalization.CultureInfo.InvariantCulture))
               UpdateTraceBtnLabel();
        }

		private void GpsaImportPanel_Load(object sender, System.EventArgs e)
		{
		}
        private void GPSAImportDataPanel_Load(object sender, System.EventArgs e)
        {
        }
        #endregion

		#region Protected Methods
		/// <summary>
		/// Get the trace selection panel and bind it to the Trace SoftKey
		/// </summary>
		protected virtual void InitializeTracePanel()
		{
			// Get the ImportTracePanel for trace select
            SoftPanelContainer panelContainer = this.ParentControl as SoftPanelContainer;
            // The result is null when there is no container or panel provider.
            m_tracePanel = (panelContainer != null && panelContainer.AppPanelProvider != null) ? (panelContainer.AppPanelProvider[typeof(ImportTracePanel)] as ImportTracePanel) : null;
			m_tracePanel.ChangedEvent += new EventHandler(this.OnChangedImportTrace);
            // Passes m_traceNum, which is -1 unless TraceNum was set before this first activation.
            m_tracePanel.SetTraceNum(this.m_traceNum);
            // Binding the panel as the key's branch context lets the trace key drill into it.
            m_traceBtn.BranchContext = m_tracePanel;
            
		}

		#endregion

		#region ActiveContext
		/// <summary>
		/// The branch panels are built only on the first activation. On that pass exactly one
		/// enabled key is chosen, checked in the order trace, limit, correction, FMT, correction
		/// group, and m_dataFileType is set to match. Later activations keep the user's selection.
		/// </summary>
		void OnActiveContext(object sender, EventArgs e)
		{
            m_selectedTrace.AfterValueChanged += new EventHandler(OnSelectedTraceChanged);
			if (m_limitPanel == null)
				BindLimit();
			// Create branch panel for trace select
			if (m_tracePanel == null)
			{
				InitializeTracePanel();
                
				bool isAssigned = false;

				// Enable the Trace soft key that selected this branch.
				if (m_traceBtn.Enabled)
				{
					isAssigned = true;
					m_traceBtn.KeyState = SoftKeyStates.KeyPressed;
					m_traceBtn.SelectedKeyState = true;
					m_dataFileType = DataFileType.Trace;
				}
				else
				{
                    // A disabled trace key is shown as Disable, while the other keys that are not
                    // chosen are reset to None.
                    m_traceBtn.KeyState = SoftKeyStates.Disable;
                    m_traceBtn.SelectedKeyState = false;
				}

				// This test uses the limit key's Enabled state from before the measurement check
				// at the end of this method has run.
				if (m_limitBtn.Enabled && (!isAssigned))
				{
                    isAssigned = true;
					m_limitBtn.KeyState = SoftKeyStates.KeyPressed;
					m_limitBtn.SelectedKeyState = true;
					this.m_dataFileType = DataFileType.Limit;
				}
				else
				{
					m_limitBtn.KeyState = SoftKeyStates.None;
					m_limitBtn.SelectedKeyState = false;
				}

				if (m_ampcorSelectBranchBtn.Enabled && (!isAssigned))
				{
                    isAssigned = true;
					m_ampcorSelectBranchBtn.KeyState = SoftKeyStates.KeyPressed;
					m_ampcorSelectBranchBtn.SelectedKeyState = true;
					this.m_dataFileType = DataFileType.Ampcor;
				}
				else
				{
					m_ampcorSelectBranchBtn.KeyState = SoftKeyStates.None;
					m_ampcorSelectBranchBtn.SelectedKeyState = false;
				}

                if (m_fmtBtn.Enabled && (!isAssigned))
                {
                    isAssigned = true;
                    m_fmtBtn.KeyState = SoftKeyStates.KeyPressed;
                    m_fmtBtn.SelectedKeyState = true;
                    this.m_dataFileType = DataFileType.IqFile;
                }
                else
                {
                    m_fmtBtn.KeyState = SoftKeyStates.None;
                    m_fmtBtn.SelectedKeyState = false;
                }

                if (m_ampCorGroupBtn.Enabled && (!isAssigned))
                {
                    isAssigned = true;
                    m_ampCorGroupBtn.KeyState = SoftKeyStates.KeyPressed;
                    m_ampCorGroupBtn.SelectedKeyState = true;
                    this.m_dataFileType = DataFileType.AmpCorGroup;
                }
                else
                {
                    m_ampCorGroupBtn.KeyState = SoftKeyStates.None;
                    m_ampCorGroupBtn.SelectedKeyState = false;
                }
			}
			// Runs on every activation and enables the limit key only for the SANalyzer and RTSA
			// measurements.
			if ((m_app.CurrentMeasurement.ScpiName == "SANalyzer")
                || (m_app.CurrentMeasurement.ScpiName == "RTSA"))
                m_limitBtn.Enabled = true;
			else
				m_limitBtn.Enabled = false;
		}



		/// <summary>
		/// Get and set the trace number
		/// </summary>
		public int TraceNum	
		{
			// Read only when the trace panel is first created, so a value set after the first
			// activation does not reach the panel.
			get {return m_traceNum;}
			set {m_traceNum = value;}
		}

		#endregion

		#region Limit Methods
		/// <summary>
		/// Create Limit branch panel and bind it to the LimitBrachSoftKeys 
		/// </summary>
		private void BindLimit()
		{
            m_limitPanel = new OneOfNSelectionPanel("Select Limit", "Limit", 6, 3483);
			m_limitPanel.AnyClick += new EventHandler(LimitPanel_AnyClick);
            // Binding the panel as the limit key's branch lets the key drill into the limit
            // selection.
            m_limitBtn.BranchContext = m_limitPanel;

            // One parameter is shared by the limit key and the panel's number keys, so a choice in
            // the panel sets both the key's data and the index that OnClickOpen imports.
            m_selectedLimit = new IntParameter();
            m_selectedLimit.Value = m_selectedLimit.DefaultValue = 1;
            m_limitBtn.SelectedDataParameter = m_selectedLimit;
            m_limitPanel.NumBtns.SelectedIntParam = m_selectedLimit;
		}

		/// <summary>
		/// Take the label of the selected button from the Limit panel and go back.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LimitPanel_AnyClick(object sender, EventArgs e)
		{
			// Assumes the sender is an ImmediateActionButton, takes its first label line as the
			// selection text, and returns to the previous panel.
			m_selectedButtonText = ((ImmediateActionButton)sender).LabelText1;
			
			// Use the ParentControl to tell the SoftPanelContainer to go back.
			((SoftPanelContainer)this.ParentControl).Previous();
		}
		#endregion
        public OneOfNSelectionBranchButton LimitButton
        {
            get { return m_limitBtn; }
        }

        public OneOfNSelectionBranchButton TraceButton
        {
            get { return m_traceBtn; }
        }
        #region ImportDataBasePanel Overrides

        /// <summary>
        /// Gets the label text of the selected button, and updates the soft panel status with that text.
        /// </summary>
        public override string SelectedButtonText
        {
            get
            {
                // The getter recomputes the text first, which can also change m_dataFileType as a
                // side effect.
                UpdateSelectedButtonText();
                return base.SelectedButtonText;
            }
            set
            {
                base.SelectedButtonText = value;
            }
        }

        /// <summary>
        /// Update the selected button text after a selection is made
        /// </summary>
        protected override void UpdateSelectedButtonText()
        {
            // The correction parameters are fetched again on every call so that the label reflects
            // the current recall selection.
            ISystemDataService sysData = InstrumentServiceProvider.GetService<ISystemDataService>();
            _corrRecall = sysData["AmpcorSelected"] as IIntParameter;
            _mpaCorrRecall = sysData["MPAdapterAmpcorRecallSelection"] as IIntParameter;
            // Without a trace key the file type defaults to Trace and no text is updated.
            if(m_traceBtn == null)
            {
                // if the m_traceBtn is null select the Trace file type
                 m_dataFileType = DataFileType.Trace;
                return;
            }
            // Each branch applies only if its key is enabled and selected; if none matches, the
            // text and file type stay as they were.
            if (m_traceBtn.Enabled && m_selectedButton == m_traceBtn)
            {
                m_dataFileType = DataFileType.Trace;
                UpdateTraceBtnLabel();
            }
            else
                if (m_limitBtn.Enabled && m_selectedButton == m_limitBtn)
                {
                    m_dataFileType = DataFileType.Limit;
                    m_selectedButtonText = m_limitBtn.LabelText1 + " " + m_limitBtn.SupplementalText;
                }
                else
                    if (m_ampcorSelectBranchBtn.Enabled && m_selectedButton == m_ampcorSelectBranchBtn)
                    {
                        m_dataFileType = DataFileType.Ampcor;
                        // If AmpcorSelected is 9, the MPA adapter selection is shown, for example
                        // an MPA selection of 2 gives "MPA Corr 2". Otherwise an AmpcorSelected of
                        // 3 gives "Correction 3".
                        if (_corrRecall.Value == 9)
                        m_selectedButtonText = "MPA Corr " + _mpaCorrRecall.Value.ToString( System.Globalization.CultureInfo.InvariantCulture);
                        else
                        m_selectedButtonText = "Correction " + _corrRecall.Value.ToString( System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else
                        if (m_fmtBtn.Enabled && m_selectedButton == m_fmtBtn)
                        {
                            m_dataFileType = DataFileType.IqFile;
                            m_selectedButtonText = m_fmtBtn.LabelText1;
                        }
                        else
                            if (m_ampCorGroupBtn.Enabled && m_selectedButton == m_ampCorGroupBtn)
                            {
                                m_dataFileType = DataFileType.AmpCorGroup;
                                m_selectedButtonText = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.CorrGroup;
                            }
        }
        #endregion
    }
}
