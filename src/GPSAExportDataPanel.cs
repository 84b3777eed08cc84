/*
 * Builds an export-data soft-key panel and turns the user's choice of trace, limit line,
 * measurement result, correction group or data-format key into one export call on the save/recall
 * service. The constructor creates three key collections and a starting selection. Each time the
 * panel becomes active, OnActiveContext builds the limit, meas-results and trace sub-panels if
 * they do not exist yet. It then installs the collection that matches the current measurement's
 * SCPI name and repairs a selection that is hidden or disabled. The click handlers share
 * OnClickCommon, which records the chosen key and a DataFileType. OnClickSaveAs later reads that
 * type to pick the container type and index, then steps the parent container back.
 */
using System;
using System.Linq;
using Agilent.SA.InstInterfaces;
using Agilent.SA.GPSA;
using Agilent.SA.Types;
using Agilent.SA.Application;
using Agilent.SA.SharedApplication;
using Agilent.Sa.System;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;
using Agilent.SA.GPSA.Deps;
using Agilent.SA.GPSA.DataEngine;
using Agilent.SA.GPSA.DataEngine.SADataContracts;
using KeyKeys = Agilent.SA.Types.ToDefineGpsaKeyKeys;
using ScpiDelimiters = Agilent.SA.GPSA.DataEngine.SADataContracts.ScpiDelimiters;
using Agilent.SA.Application.ResourceCatalog;
using System.Globalization;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
	[System.ComponentModel.DesignerCategory("")]
	public class GPSAExportDataPanel : ExportDataBasePanel
    {
        /// <summary>
        /// Designer component container; Dispose disposes it only when it is non-null.
        /// </summary>
        private System.ComponentModel.Container components = null;
        protected IApplication m_app;
        protected OneOfNSelectionBranchButton m_traceBtn;
        /// <summary>
        /// Trace sub-panel taken from the parent container's panel provider on the first
        /// activation; it is null until then.
        /// </summary>
        private ExportTracePanel m_tracePanel;
        protected IIntParameter m_selectedTrace;
        /// <summary>
        /// Trace number handed to the trace sub-panel when that panel is first built; it stays -1
        /// until TraceNum is set.
        /// </summary>
        private int m_traceNum = -1;
        private OneOfNSelectionBranchButton m_limitBtn;
        private OneOfNSelectionPanel m_limitPanel;
        /// <summary>
        /// Created by BindLimit with a default of 1. The value is one-based, and OnClickSaveAs
        /// subtracts one to get the export index.
        /// </summary>
        private IIntParameter m_selectedLimit;
        protected OneOfNSelectionBranchButton m_measResultBtn;
        private OneOfNSelectionPanel m_measResultsPanel;
        /// <summary>
        /// Bound to the "GpsaMeasResultType" parameter by BindMeasResults; it is null until the
        /// first activation.
        /// </summary>
        private IEnumParameter m_selectedMeasResult;
        private OneOfNSelectionButton m_soappsMeasResultsBtn;
        private OneOfNSelectionButton m_singleTraceBtn;
        private OneOfNSelectionButton m_capturDataBtn;
        private OneOfNSelectionButton m_ampCorGroupBtn;
        private OneOfNSelectionButton m_fmtBtn;
        /// <summary>
        /// Key sets for three families of measurement: the soapps set for other measurements, the
        /// single-trace set for TOI and OBWidth, and the full set for SANalyzer and RTSA.
        /// ChangeVisibleKeys installs one of them as the panel's list.
        /// </summary>
        private OneOfNButtonCollection m_soAppsCollection;
        private OneOfNButtonCollection m_toiCollection;
        private OneOfNButtonCollection m_gpsaCollection;

		// ---------------------------------------------------------------------
		public GPSAExportDataPanel(IDataDictionary datadict, IApplication app)
			: base(datadict)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// -----------------------------------------------------------------
			m_app = app;
			// The dictionary passed to the base constructor is replaced here by the application's
			// dictionary, and every later lookup uses it.
			m_data = m_app.DataDictionary;

            // make sure the ampcor button is visible only when licensed
            bool ampcorAllowed = (bool)(m_app.DataDictionary["AmpcorLLAllowed"]);
            // The cast expects "AmpcorLLAllowed" to hold a boolean. When it is true, the
            // correction branch key is shown and added to the selection list if it is not already
            // there.
            if (ampcorAllowed == true)
            {
                this.m_ampcorSelectBranchBtn.Visible = true;
                if (!this.m_oneOfNList.Contains(this.m_ampcorSelectBranchBtn))
                {
                    this.m_oneOfNList.Add(this.m_ampcorSelectBranchBtn);
                }
            }

			// ButtonData values line up with the order passed to SetOrder below. Keys that share a
			// value (2 for both trace keys, 4 for both meas-results keys) take the same slot,
			// because each collection holds only one key of each pair.
			this.m_ampcorSelectBranchBtn.ButtonData = 1;
			this.m_traceBtn.ButtonData = 2;
            this.m_singleTraceBtn.ButtonData = 2;
			this.m_limitBtn.ButtonData = 3;
			this.m_measResultBtn.ButtonData = 4;
            this.m_soappsMeasResultsBtn.ButtonData = 4;
            this.m_ampCorGroupBtn.ButtonData = 5;
            this.m_fmtBtn.ButtonData = 6;
            // The collections are built now, but ChangeVisibleKeys decides per measurement which
            // one the panel uses.
            m_soAppsCollection = new OneOfNButtonCollection() { this.m_ampcorSelectBranchBtn, m_traceBtn, m_limitBtn, m_soappsMeasResultsBtn };
            m_toiCollection = new OneOfNButtonCollection() { this.m_ampcorSelectBranchBtn, m_singleTraceBtn, m_limitBtn, m_soappsMeasResultsBtn };
            // For RTSA the fifth key is the FMT key; for anything else it is the correction group
            // key.
            if (IsRTSA())
            {
                m_gpsaCollection = new OneOfNButtonCollection() { this.m_ampcorSelectBranchBtn, m_traceBtn, m_limitBtn, m_measResultBtn,m_fmtBtn }; 
            }
            else
            {
                m_gpsaCollection = new OneOfNButtonCollection() { this.m_ampcorSelectBranchBtn, m_traceBtn, m_limitBtn, m_measResultBtn, m_ampCorGroupBtn };
            }
			// Set the selected soft key action list
			this.m_oneOfNList.Add(m_traceBtn);
			
			this.m_oneOfNList.Add(m_measResultBtn);
            
            // Without the license, the limit key is hidden and left out of this list.
            if (ampcorAllowed == true)
            {
                this.m_oneOfNList.Add(m_limitBtn);
            }
            else
            {
                m_limitBtn.Visible = false;
            }
            // Check if RTSA, then make FMT button visible
            if (IsRTSA())
            {
                this.m_fmtBtn.Visible = true;
                this.m_oneOfNList.Add(m_fmtBtn);
            }
            else
            {
                this.m_fmtBtn.Visible = false;
            }

			// The platform database's EMC flag decides whether the correction group key is shown.
			System.Collections.Hashtable dicHashtable = m_data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");

			bool isEMCSupportAvail = dicHashtable.SafeGet<bool>("EMCSupportAvail");
			this.m_ampCorGroupBtn.Visible = isEMCSupportAvail;
			if (isEMCSupportAvail)
			{
				this.m_oneOfNList.Add(m_ampCorGroupBtn);
			}

			// This assignment replaces the list built above with m_gpsaCollection, which stays in
			// use until ChangeVisibleKeys swaps in another collection.
			this.m_oneOfNList = m_gpsaCollection;

			// The base list is cleared before the new list is assigned to it.
			base.OneOfNButtonList.Clear();
			base.OneOfNButtonList = m_oneOfNList;

			// Set up the action order for this panel
			this.m_oneOfNList.SetOrder(new ValueType[] { 1, 2, 3, 4, 5, 6 });
			#region data and command mapping
			// Looks up the "GPSA" dictionary first and falls back to "RTSA" only for RTSA. If
			// neither exists, construction fails with a NullReferenceException.
			IDataDictionary doubleTalkDSADatadict = m_data["GPSA"] as IDataDictionary;

            if (doubleTalkDSADatadict == null)
            {
                if (IsRTSA())
                {
                    doubleTalkDSADatadict = (IDataDictionary)m_data["RTSA"];
                }
                if (doubleTalkDSADatadict == null)
                {
                    throw new NullReferenceException("Unable to get IDataDictionary");
                }
            }

			#endregion
			

			// Trace export is the starting selection, with the spectrum text file type to match.
			// The label text is captured before the trace number is filled in below.
			this.m_selectedButton = m_traceBtn;
			this.m_selectedButton.SelectedKeyState = true;
			this.m_selectedButton.KeyState = SoftKeyStates.KEY_SELECTED_SELECTED_ENABLED;
			this.m_selectedButtonText = this.m_traceBtn.LabelText1 + " " + this.m_traceBtn.SupplementalText;
			m_dataFileType = DataFileType.SPECTRUM_TEXT_FILE;

            m_selectedTrace = doubleTalkDSADatadict.SafeGet<IIntParameter>("SelectedTrace");
            // The trace key shows the selected trace number as invariant-culture text, so 2
            // becomes "2". SelectedTrace later reads the last character of this text back.
            m_traceBtn.SupplementalText = m_selectedTrace.Value.ToString(CultureInfo.InvariantCulture);

            this.m_capturDataBtn.Visible = false;

			// Add event hooks for import/export file management
			this.ActiveContext += new EventHandler(OnActiveContext);
			// Both activation events go to the same handler, which rebinds and refreshes the keys.
			this.ActivePreviousContext += new EventHandler(OnActiveContext);

            this.m_measResultBtn.Click += new EventHandler(this.OnMeasResultBtn_Click);
            this.m_soappsMeasResultsBtn.Click +=new EventHandler(this.OnMeasResultBtn_Click);
            // set help context on Sk
            this.m_measResultBtn.HelpContext = m_measResHelpContext;
            this.m_limitBtn.HelpContext = 3474;
            this.m_traceBtn.HelpContext = 3472;

            this.InActiveContext += new EventHandler(OnInActiveContext);
            // When the panel becomes inactive, the selected-trace subscription added by
            // OnActiveContext is removed.
            this.InActivePreviousContext += new EventHandler(OnInActiveContext);
		}

        /// <summary>
        /// Stops trace-change updates while the panel is inactive; OnActiveContext adds the handler
        /// again on the next activation.
        /// </summary>
        private void OnInActiveContext(object sender, EventArgs e)
        {
            m_selectedTrace.AfterValueChanged -= new EventHandler(this.OnSelectedTraceChanged);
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

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() 
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GPSAExportDataPanel));
            this.m_traceBtn = new Agilent.SA.AppCommon.OneOfNSelectionBranchButton();
            this.m_measResultBtn = new Agilent.SA.AppCommon.OneOfNSelectionBranchButton();
            this.m_capturDataBtn = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_limitBtn = new Agilent.SA.AppCommon.OneOfNSelectionBranchButton();
            this.m_soappsMeasResultsBtn = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_singleTraceBtn = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_fmtBtn = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_ampCorGroupBtn = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.SuspendLayout();
            // 
            // m_saveAs
            // 
            resources.ApplyResources(this.m_saveAs, "m_saveAs");
            this.m_selectedButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KEY_SELECTED_SELECTED_ENABLED;
            resources.ApplyResources(this.m_selectedButton, "m_selectedButton");
            // 
            // m_traceBtn
            // 
            this.m_traceBtn.BoolEnabled = false;
            this.m_traceBtn.BoolValue = false;
            this.m_traceBtn.BranchContextInfo = null;
            this.m_traceBtn.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.ARROWS;
            this.m_traceBtn.DataEnabled = false;
            this.m_traceBtn.DataText = "DataText";
            this.m_traceBtn.EnumEnabled = false;
            this.m_traceBtn.EnumValue = null;
            this.m_traceBtn.HelpContext = -1;
            this.m_traceBtn.Hint = "";
            resources.ApplyResources(this.m_traceBtn, "m_traceBtn");
            this.m_traceBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KEY_SELECTED_NONSELECTED;
            this.m_traceBtn.Name = "m_traceBtn";
            this.m_traceBtn.Position = Agilent.SA.AppCommon.SoftKeyPosition.SK_POSITION_1;
            this.m_traceBtn.SelectedBooleanParameter = null;
            this.m_traceBtn.SelectedDataParameter = null;
            this.m_traceBtn.SelectedEnumParameter = null;
            this.m_traceBtn.SelectedKeyState = false;
            this.m_traceBtn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_traceBtn.UserEnabled = false;
            this.m_traceBtn.Click += new System.EventHandler(this.OnTraceBtn_Click);
            // 
            // m_measResultBtn
            // 
            this.m_measResultBtn.BoolEnabled = false;
            this.m_measResultBtn.BoolValue = false;
            this.m_measResultBtn.BranchContextInfo = null;
            this.m_measResultBtn.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.ARROWS;
            this.m_measResultBtn.DataEnabled = false;
            this.m_measResultBtn.DataText = "DataText";
            this.m_measResultBtn.EnumEnabled = false;
            this.m_measResultBtn.EnumValue = null;
            this.m_measResultBtn.HelpContext = -1;
            this.m_measResultBtn.Hint = "";
            resources.ApplyResources(this.m_measResultBtn, "m_measResultBtn");
            this.m_measResultBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KEY_SELECTED_NONSELECTED;
            this.m_measResultBtn.Name = "m_measResultBtn";
            this.m_measResultBtn.Position = Agilent.SA.AppCommon.SoftKeyPosition.SK_POSITION_3;
            this.m_measResultBtn.SelectedBooleanParameter = null;
            this.m_measResultBtn.SelectedDataParameter = null;
            this.m_measResultBtn.SelectedEnumParameter = null;
            this.m_measResultBtn.SelectedKeyState = false;
            this.m_measResultBtn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_measResultBtn.UserEnabled = false;
            // 
            // m_capturDataBtn
            // 
            this.m_capturDataBtn.BoolEnabled = false;
            this.m_capturDataBtn.BoolValue = false;
            this.m_capturDataBtn.BranchContextInfo = null;
            this.m_capturDataBtn.DataEnabled = false;
            this.m_capturDataBtn.DataText = "DataText";
            this.m_capturDataBtn.EnumEnabled = false;
            this.m_capturDataBtn.EnumValue = null;
            this.m_capturDataBtn.HelpContext = -1;
            this.m_capturDataBtn.Hint = "";
            resources.ApplyResources(this.m_capturDataBtn, "m_capturDataBtn");
            this.m_capturDataBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KEY_SELECTED_NONSELECTED;
            this.m_capturDataBtn.Name = "m_capturDataBtn";
            this.m_capturDataBtn.Position = Agilent.SA.AppCommon.SoftKeyPosition.SK_POSITION_4;
            this.m_capturDataBtn.SelectedBooleanParameter = null;
            this.m_capturDataBtn.SelectedDataParameter = null;
            this.m_capturDataBtn.SelectedEnumParameter = null;
            this.m_capturDataBtn.SelectedKeyState = false;
            this.m_capturDataBtn.SelectedStringParameter = null;
            this.m_capturDataBtn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_capturDataBtn.UserEnabled = false;
            // 
            // m_limitBtn
            // 
            this.m_limitBtn.BoolEnabled = false;
            this.m_limitBtn.BoolValue = false;
            this.m_limitBtn.BranchContextInfo = null;
            this.m_limitBtn.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.ARROWS;
            this.m_limitBtn.DataEnabled = false;
            this.m_limitBtn.DataText = "DataText";
            this.m_limitBtn.EnumEnabled = false;
            this.m_limitBtn.EnumValue = null;
            this.m_limitBtn.HelpContext = -1;
            this.m_limitBtn.Hint = "";
            resources.ApplyResources(this.m_limitBtn, "m_limitBtn");
            this.m_limitBtn.IndirectText = null;
            this.m_limitBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KEY_SELECTED_NONSELECTED;
            this.m_limitBtn.Name = "m_limitBtn";
            this.m_limitBtn.Position = Agilent.SA.AppCommon.SoftKeyPosition.SK_POSITION_2;
            this.m_limitBtn.SelectedBooleanParameter = null;
            this.m_limitBtn.SelectedDataParameter = null;
            this.m_limitBtn.SelectedEnumParameter = null;
            this.m_limitBtn.SelectedKeyState = false;
            this.m_limitBtn.SupplementalText2 = null;
            this.m_limitBtn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_limitBtn.UserEnabled = false;
            this.m_limitBtn.Click += new System.EventHandler(this.OnLimitBtn_Click);
            // 
            // m_soappsMeasResultsBtn
            // 
            this.m_soappsMeasResultsBtn.BoolEnabled = false;
            this.m_soappsMeasResultsBtn.BoolValue = false;
            this.m_soappsMeasResultsBtn.BranchContextInfo = null;
            this.m_soappsMeasResultsBtn.DataEnabled = false;
            this.m_soappsMeasResultsBtn.DataText = "DataText";
            this.m_soappsMeasResultsBtn.EnumEnabled = false;
            this.m_soappsMeasResultsBtn.EnumValue = null;
            this.m_soappsMeasResultsBtn.HelpContext = -1;
            this.m_soappsMeasResultsBtn.Hint = "";
            resources.ApplyResources(this.m_soappsMeasResultsBtn, "m_soappsMeasResultsBtn");
            this.m_soappsMeasResultsBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KEY_SELECTED_NONSELECTED;
            this.m_soappsMeasResultsBtn.Name = "m_soappsMeasResultsBtn";
            this.m_soappsMeasResultsBtn.Position = Agilent.SA.AppCommon.SoftKeyPosition.SK_POSITION_3;
            this.m_soappsMeasResultsBtn.SelectedBooleanParameter = null;
            this.m_soappsMeasResultsBtn.SelectedDataParameter = null;
            this.m_soappsMeasResultsBtn.SelectedEnumParameter = null;
            this.m_soappsMeasResultsBtn.SelectedKeyState = false;
            this.m_soappsMeasResultsBtn.SelectedStringParameter = null;
            this.m_soappsMeasResultsBtn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_soappsMeasResultsBtn.UserEnabled = false;
            // 
            // m_singleTraceBtn
            // 
            this.m_singleTraceBtn.BoolEnabled = false;
            this.m_singleTraceBtn.BoolValue = false;
            this.m_singleTraceBtn.BranchContextInfo = null;
            this.m_singleTraceBtn.DataEnabled = false;
            this.m_singleTraceBtn.DataText = "DataText";
            this.m_singleTraceBtn.EnumEnabled = false;
            this.m_singleTraceBtn.EnumValue = null;
            this.m_singleTraceBtn.HelpContext = -1;
            this.m_singleTraceBtn.Hint = "";
            resources.ApplyResources(this.m_singleTraceBtn, "m_singleTraceBtn");
            this.m_singleTraceBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KEY_SELECTED_NONSELECTED;
            this.m_singleTraceBtn.Name = "m_singleTraceBtn";
            this.m_singleTraceBtn.Position = Agilent.SA.AppCommon.SoftKeyPosition.SK_POSITION_1;
            this.m_singleTraceBtn.SelectedBooleanParameter = null;
            this.m_singleTraceBtn.SelectedDataParameter = null;
            this.m_singleTraceBtn.SelectedEnumParameter = null;
            this.m_singleTraceBtn.SelectedKeyState = false;
            this.m_singleTraceBtn.SelectedStringParameter = null;
            this.m_singleTraceBtn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_singleTraceBtn.UserEnabled = false;
            this.m_singleTraceBtn.Click += new System.EventHandler(this.OnTraceBtn_Click);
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
            this.m_fmtBtn.HelpContext = 51003;
            this.m_fmtBtn.Hint = "";
            resources.ApplyResources(this.m_fmtBtn, "m_fmtBtn");
            this.m_fmtBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KEY_SELECTED_NONSELECTED;
            this.m_fmtBtn.Name = "m_fmtBtn";
            this.m_fmtBtn.Position = Agilent.SA.AppCommon.SoftKeyPosition.SK_POSITION_5;
            this.m_fmtBtn.SelectedBooleanParameter = null;
            this.m_fmtBtn.SelectedDataParameter = null;
            this.m_fmtBtn.SelectedEnumParameter = null;
            this.m_fmtBtn.SelectedKeyState = false;
            this.m_fmtBtn.SelectedStringParameter = null;
            this.m_fmtBtn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_fmtBtn.UserEnabled = false;
            this.m_fmtBtn.LabelText1 = "FMT";
            this.m_fmtBtn.Click += new System.EventHandler(this.FMTBtn_Click);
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
            this.m_ampCorGroupBtn.HelpContext = 44365;
            this.m_ampCorGroupBtn.Hint = "";
            resources.ApplyResources(this.m_ampCorGroupBtn, "m_ampCorGroupBtn");
            this.m_ampCorGroupBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KEY_SELECTED_NONSELECTED;
            this.m_ampCorGroupBtn.Name = "m_ampCorGroupBtn";
            this.m_ampCorGroupBtn.Position = Agilent.SA.AppCommon.SoftKeyPosition.SK_POSITION_4;
            this.m_ampCorGroupBtn.SelectedBooleanParameter = null;
            this.m_ampCorGroupBtn.SelectedDataParameter = null;
            this.m_ampCorGroupBtn.SelectedEnumParameter = null;
            this.m_ampCorGroupBtn.SelectedKeyState = false;
            this.m_ampCorGroupBtn.SelectedStringParameter = null;
            this.m_ampCorGroupBtn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_ampCorGroupBtn.UserEnabled = false;
            this.m_ampCorGroupBtn.LabelText1 = "Correction";
            this.m_ampCorGroupBtn.LabelText2 = "Group";
            this.m_ampCorGroupBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.DIRECT_ACTION;
            this.m_ampCorGroupBtn.Click += new System.EventHandler(this.AmpCorGroupBtn_Click);
            // 
            // GPSAExportDataPanel
            // 
            this.Controls.Add(this.m_singleTraceBtn);
            this.Controls.Add(this.m_soappsMeasResultsBtn);
            this.Controls.Add(this.m_limitBtn);
            this.Controls.Add(this.m_capturDataBtn);
            this.Controls.Add(this.m_measResultBtn);
            this.Controls.Add(this.m_traceBtn);
            this.Controls.Add(this.m_fmtBtn);
            this.Controls.Add(this.m_ampCorGroupBtn);
            this.Name = "GPSAExportDataPanel";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.m_selectedButton, 0);
            this.Controls.SetChildIndex(this.m_traceBtn, 0);
            this.Controls.SetChildIndex(this.m_measResultBtn, 0);
            this.Controls.SetChildIndex(this.m_capturDataBtn, 0);
            this.Controls.SetChildIndex(this.m_saveAs, 0);
            this.Controls.SetChildIndex(this.m_limitBtn, 0);
            this.Controls.SetChildIndex(this.m_soappsMeasResultsBtn, 0);
            this.Controls.SetChildIndex(this.m_singleTraceBtn, 0);
            this.Controls.SetChildIndex(this.m_fmtBtn, 0);
            this.Controls.SetChildIndex(this.m_ampCorGroupBtn, 0);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// True for SANalyzer and RTSA. These measurements use the trace branch key, the limit key
        /// and the multi-choice meas-results key.
        /// </summary>
        bool IsSAN()
        {
            return m_app.CurrentMeasurement.ScpiName == "SANalyzer" || m_app.CurrentMeasurement.ScpiName == "RTSA";
        }
        bool IsRTSA()
        {
            return m_app.CurrentMeasurement.ScpiName == "RTSA";
        }
        /// <summary>
        /// TOI and OBWidth use the single-trace key instead of the trace branch key.
        /// </summary>
        bool IsSingleTrace()
        {
            return m_app.CurrentMeasurement.ScpiName == "TOI" || m_app.CurrentMeasurement.ScpiName == "OBWidth";
        }
        /// <summary>
        /// Only for SANalyzer and RTSA does a second click on an already selected trace key return
        /// early. Other measurements always go through to OnClickCommon with the single-trace key.
        /// </summary>
        void OnTraceBtn_Click(object sender, EventArgs e)
        {
			var button = m_traceBtn;
			if (!IsSAN())
			{
				button = m_singleTraceBtn;
			}
			else if (IsButtonAlreadySelected(button))
			{
				return;
			}

			OnClickCommon(button, DataFileType.SPECTRUM_TEXT_FILE);

			// After the selection is recorded, the trace sub-panel is told which trace is current.
			DoTraceButtonClicked();
        }

        /// <summary>
        /// Virtual. The base behaviour sets the trace sub-panel's selected id, but only once that
        /// panel exists.
        /// </summary>
        protected virtual void DoTraceButtonClicked()
        {
            if (m_tracePanel != null)
            {
                m_tracePanel.SelectedButtonId = GetTraceId();
            }
        }

		/// <summary>
		/// Ignores a repeated click. Otherwise it copies the current limit number into ButtonData
		/// before recording the limit-line file type.
		/// </summary>
		void OnLimitBtn_Click(object sender, EventArgs e)
		{
			if (IsButtonAlreadySelected(this.m_limitBtn))
				return;

			this.m_limitBtn.ButtonData = this.m_selectedLimit.Value;

			OnClickCommon(m_limitBtn, DataFileType.LIMIT_LINE_FILE);
		}

		/// <summary>
		/// The same pattern as the trace click: SANalyzer and RTSA ignore a repeat click on the
		/// branch key, while other measurements select the soapps meas-results key.
		/// </summary>
		void OnMeasResultBtn_Click(object sender, EventArgs e)
		{
			var button = m_measResultBtn;
			if (!IsSAN())
			{
				button = m_soappsMeasResultsBtn;
			}
			else if (IsButtonAlreadySelected(button))
			{
				return;
			}

			OnClickCommon(button, DataFileType.MEAS_RESULTS_FILE);

			// ButtonData follows the bound result parameter. Before BindMeasResults has run, it
			// defaults to Density for RTSA and to PeakTable for SANalyzer.
			if (IsSAN())
			{
				if (m_selectedMeasResult != null)
				{
					this.m_measResultBtn.ButtonData = m_selectedMeasResult.Value;
				}
				else if (IsRTSA())
				{
					this.m_measResultBtn.ButtonData = GpsaMeasResultType.Density;
				}
				else
				{
					this.m_measResultBtn.ButtonData = GpsaMeasResultType.PeakTable;
				}
			}
		}

        void FMTBtn_Click(object sender, EventArgs e)
        {
            OnClickCommon(m_fmtBtn, DataFileType.WBIQ_EXP_SETTINGS);
        }
        void AmpCorGroupBtn_Click(object sender, EventArgs e)
        {
            OnClickCommon(m_ampCorGroupBtn, DataFileType.AMPCOR_GROUP_FILE);
        }
		/// <summary>
		/// Clears the selected look on every other key in the current list, then records the chosen
		/// key and file type. It does not itself mark selectedBtn as selected.
		/// </summary>
		void OnClickCommon(SoftKey selectedBtn, DataFileType dataFileType)
        {
			var collection = this.m_oneOfNList;

			// set all of other soft key to deselection in case any one was slected previously
			for (int i = 0; i < collection.Count; i++)
			{
				SoftKey btn = collection[i] as SoftKey;
				if (btn != null && (btn != selectedBtn))
				{
					btn.SelectedKeyState = false;
					btn.KeyState = SoftKeyStates.KEY_SELECTED_NONSELECTED;
				}
			}

			m_selectedButton = selectedBtn;

			m_dataFileType = dataFileType;
        }

		/// <summary>
		/// A key counts as selected by its SelectedKeyState flag alone.
		/// </summary>
		bool IsButtonAlreadySelected(SoftKey selBtn)
		{
			return selBtn.SelectedKeyState;
		}

        /// <summary>
        /// Measurements other than SANalyzer and RTSA always export trace 1.
        /// </summary>
        int GetTraceId()
        {
            if (!IsSAN()) return 1;
            return SelectedTrace;
        }

        /// <summary>
        /// Reads the trace number back from the trace key's text. "3" gives 3 from its last
        /// character, and "All" gives 7, the same value that OnChangedExportTrace turns into "All".
        /// </summary>
        protected virtual int SelectedTrace
        {
            get
            {
                int traceNum;
                if (m_traceBtn.SupplementalText != "All")
                {
                    traceNum = int.Parse(m_traceBtn.SupplementalText[m_traceBtn.SupplementalText.Length - 1].ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    traceNum = 7;
                }
                return traceNum;
            }
        }

        /// <summary>
        /// Maps the selected result to an export id: MarkerTable gives 2, Density gives 4, and
        /// PeakTable, Spectrogram or any other value gives 1. m_selectedMeasResult must already be
        /// bound.
        /// </summary>
        int GetMeasResultId()
        {
			var id = 1;

            if ((GpsaMeasResultType)m_selectedMeasResult.Value == GpsaMeasResultType.MarkerTable)
			{
				id = 2;
			}
            else if ((GpsaMeasResultType)m_selectedMeasResult.Value == GpsaMeasResultType.Density)
			{
				id = 4;
			}
			else
			{
				id = 1;
			}

			return id;
        }

		protected override void OnClickSaveAs(object sender, System.EventArgs e)
		{
            // Nothing is saved while the help provider state is set.
            if (AppHelpProvider.State) return;


            #region IsSaveAllowed
            // For SANalyzer and RTSA, a meas-results export is refused with an error message when
            // the chosen result's view is off. Other file types skip these checks.
            if (IsSAN())
            {
                //check for peaktable, markertable,...
                var resultType = (GpsaMeasResultType)m_data.SafeGet<IEnumParameter>("GpsaMeasResultType").Value;
                var gpsaDataDic = m_data["GPSA"] as IDataDictionary;
                if ((gpsaDataDic == null)  && IsRTSA())
                {
                    gpsaDataDic = m_data["RTSA"] as IDataDictionary; 
                }
                if (gpsaDataDic == null)
                {
                    throw new NullReferenceException("Unable to get IDataDictionary");
                }
                IBooleanParameter peakTableState = gpsaDataDic.SafeGet<IBooleanParameter>("PeakTableState");
                IBooleanParameter markerTableResult = gpsaDataDic.SafeGet<IBooleanParameter>("MarkerTableResult");
                IBooleanParameter spectrogramState = gpsaDataDic.SafeGet<IBooleanParameter>("SpectrogramResultState");
                // The density state is read without SafeGet and can be null; in that case the
                // final branch lets the save go ahead.
                IBooleanParameter densityState = gpsaDataDic["DensityResultState"] as IBooleanParameter;

                if (m_dataFileType == DataFileType.MEAS_RESULTS_FILE)
                {
                    if (resultType == GpsaMeasResultType.PeakTable)
                    {
                        if (peakTableState.Value == false)
                        {
                            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                            messageService.PostErrorMsg(KeyKeys.SCPI_ERROR_CMDERRWITHPARAM, "Pk Table must be on to save Pk Table as Meas Results");
                            return;
                        }
                    }
                    else if (resultType == GpsaMeasResultType.MarkerTable)
                    {
                        if (markerTableResult.Value == false)
                        {
                            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                            messageService.PostErrorMsg(KeyKeys.SCPI_ERROR_CMDERRWITHPARAM, "Mkr Table must be on to save Mkr Table as Meas Results");
                            return;
                        }
                    }
                    else if (resultType == GpsaMeasResultType.Spectrogram)
                    {
                        if (spectrogramState.Value == false)
                        {
                            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                            messageService.PostErrorMsg(KeyKeys.SCPI_ERROR_CMDERRWITHPARAM, "Spectrogram must be on to save Spectrogram as Meas Results");
                            return;
                        }
                    }
                    else
                    {
                        // Reached for Density and for any other result type not handled above.
                        if (densityState!= null && densityState.Value == false)
                        {
                            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                            messageService.PostErrorMsg(KeyKeys.SCPI_ERROR_CMDERRWITHPARAM, "Histogram must be on to save Histrogram as Meas Results");
                            return;
                        }
                    }
                }
            }
            #endregion
            // Only when this becomes true does the panel step back two extra levels after the
            // save.
            bool measResultsFileCreated = false;
             
			if (m_saveRecallService != null)
			{
				// Exports only when at least one key shows the selected state; the recorded file
				// type then picks the container type and index.
				if (m_ampcorSelectBranchBtn.KeyState == SoftKeyStates.KEY_SELECTED_SELECTED_ENABLED ||
					m_traceBtn.KeyState == SoftKeyStates.KEY_SELECTED_SELECTED_ENABLED ||
					m_singleTraceBtn.KeyState == SoftKeyStates.KEY_SELECTED_SELECTED_ENABLED ||
					m_limitBtn.KeyState == SoftKeyStates.KEY_SELECTED_SELECTED_ENABLED ||
					m_measResultBtn.KeyState == SoftKeyStates.KEY_SELECTED_SELECTED_ENABLED ||
                    m_soappsMeasResultsBtn.KeyState == SoftKeyStates.KEY_SELECTED_SELECTED_ENABLED ||
                    m_fmtBtn.KeyState == SoftKeyStates.KEY_SELECTED_SELECTED_ENABLED ||
                    m_ampCorGroupBtn.KeyState == SoftKeyStates.KEY_SELECTED_SELECTED_ENABLED)
				{
                switch (m_dataFileType)
                {
                    case DataFileType.AMPCOR_EXTERNAL_CORRECTION_FILE:
                    case DataFileType.EXTERNAL_CORRECTION_FILE:
                        // Correction exports take their type and id from helpers in the base
                        // class.
                        measResultsFileCreated = m_saveRecallService.ExportAsDataToFile(GetInputCorrectionType(), GetInputCorrectionId());
                        break;
                    case DataFileType.MEAS_RESULTS_FILE:
                        // do measResult save
                        if (IsSAN())
                        {
                            measResultsFileCreated = m_saveRecallService.ExportAsDataToFile(Serialize.DataContainerType.MEAS_RESULT, GetMeasResultId());
                        }
                        else
                        {
                            // For other measurements the export's return value is not kept, so
                            // measResultsFileCreated stays false.
                            m_saveRecallService.ExportAsDataToFile(Serialize.DataContainerType.MEAS_RESULT, 0); 
                        }
                        break;
                    case DataFileType.LIMIT_LINE_FILE:
                        // Limit numbers are one-based, so limit 1 exports index 0.
                        measResultsFileCreated = m_saveRecallService.ExportAsDataToFile(Serialize.DataContainerType.LIMIT_LINE, m_selectedLimit.Value - 1);
                        break;
                    case DataFileType.WBIQ_EXP_SETTINGS:
                        // do the file saving
                        measResultsFileCreated = m_saveRecallService.ExportAsDataToFile(Serialize.DataContainerType.DATA_FORMAT, 0); 
                        break;
                    case DataFileType.AMPCOR_GROUP_FILE:
                        measResultsFileCreated = m_saveRecallService.ExportAsDataToFile(Serialize.DataContainerType.AMPLITUDE_CORRECTIONS_GROUP, 0);
                        break;
                    case DataFileType.SPECTRUM_TEXT_FILE:
                    default:
                        // Covers trace export and also any file type not listed above. For
                        // example, a trace key showing "All" exports trace 7.
                        measResultsFileCreated = m_saveRecallService.ExportAsDataToFile(Serialize.DataContainerType.TRACE, GetTraceId());
                        break;
                }
                }
            }

			// Navigation calls Previous once in every case, once more beforehand if a file-name
			// entry panel is current, and twice more when the export reports a created file. From
			// the name entry panel with a created file, Previous therefore runs four times.
			SoftPanelContainer panel = this.ParentControl as SoftPanelContainer;

			if (panel != null)
			{
                if (panel.CurrentContext is FileDirectoryNameEntryPanel)
                    panel.Previous();

				panel.Previous();

                if (measResultsFileCreated)
                {
                    panel.Previous();
                    panel.Previous();
                }
			}
		}

		/// <summary>
		/// Takes the ExportTracePanel from the parent container's panel provider, subscribes to its
		/// changes, passes it the stored trace number and makes it the trace key's branch target.
		/// It expects the parent to supply that panel.
		/// </summary>
		protected virtual void InitializeTracePanel()
		{
			SoftPanelContainer container = this.ParentControl as SoftPanelContainer;

			m_tracePanel = (container != null && container.AppPanelProvider != null) ?
				container.AppPanelProvider[typeof(ExportTracePanel)] as ExportTracePanel :
				null;

			this.m_tracePanel.ChangedEvent += new System.EventHandler(OnChangedExportTrace);

			this.m_tracePanel.SetTraceNum(m_traceNum);

			this.m_traceBtn.BranchContext = this.m_tracePanel;
		}

        private void OnActiveContext(object sender, EventArgs e)
        {
			// Removing the handler before adding it keeps a single subscription across repeated
			// activations, because removing a handler that is not attached does nothing.
			m_selectedTrace.AfterValueChanged -= new System.EventHandler(OnSelectedTraceChanged);
			m_selectedTrace.AfterValueChanged += new System.EventHandler(OnSelectedTraceChanged);
            // The rest of the refresh is wrapped in a delegate and handed to
            // ControlsHelper.SafeBeginInvoke instead of running inline.
            MethodInvoker invoker = delegate
            {
                // Each sub-panel is built only on the activation that finds it missing, in the
                // order limit, meas results, then trace.
                if (m_limitPanel == null)
                {
                    BindLimit();
                }

                if (m_measResultsPanel == null)
                {
                    BindMeasResults();
                }

				if (m_tracePanel == null)
				{
					InitializeTracePanel();
				}

                // The keys and the list must match the current measurement before the selection is
                // checked.
                this.ChangeVisibleKeys();

                if (IsSAN())
                {
                    m_limitBtn.Enabled = true;
                }
                else
                {
					// For other measurements the limit key is disabled. The meas-results key gets
					// a per-measurement help context from _measResultKeyHelpContextDic, or
					// m_measResHelpContext when the name is not listed.
					m_limitBtn.Enabled = false;

					//based on different measurement to enable different meas result view
					//add code to enable help of the proper section corresponded to the measurement
					int helpContext = -1;
					string measurementName = m_app.CurrentMeasurement.ScpiName;
					if (_measResultKeyHelpContextDic.ContainsKey(measurementName))
						helpContext = _measResultKeyHelpContextDic[measurementName];
					else
						helpContext = m_measResHelpContext;
					m_soappsMeasResultsBtn.HelpContext = helpContext;
                }
				// The selection is repaired before UpdateButtonState runs, so the refresh sees a
				// visible, enabled selected key.
				EnsureSelectionValid();
				UpdateButtonState();
            };

            ControlsHelper.SafeBeginInvoke(this, invoker);

        }

        private void BindLimit()
        {
            // Builds the limit sub-panel and a new IntParameter defaulting to 1, and shares that
            // parameter between the limit key and the panel's number buttons.
            this.m_limitPanel = new OneOfNSelectionPanel("Select Limit", "Limit", 6, 3475);
            this.m_limitPanel.AnyClick += new EventHandler(LimitPanel_AnyClick);
            this.m_limitBtn.BranchContext = m_limitPanel;
            m_selectedLimit = new IntParameter();
            m_selectedLimit.Value = m_selectedLimit.DefaultValue = 1;
            m_limitBtn.SelectedDataParameter = m_selectedLimit;
            this.m_limitPanel.NumBtns.SelectedIntParam = this.m_selectedLimit;
        }

        private void LimitPanel_AnyClick(object sender, EventArgs e)
        {
            // Choosing a limit copies the clicked key's label into the selected-button text and
            // returns to the previous panel.
            m_selectedButtonText = ((ImmediateActionButton)sender).LabelText1;
            ((SoftPanelContainer)ParentControl).Previous();
	
        }

        private void BindMeasResults()
        {
            int buttonCount;
            // Sets the number of result choices. RTSA gets 4, adding Density. Otherwise there are
            // 3 with the advanced display license, adding Spectrogram, or 2 without it, Peak Table
            // and Marker Table.
            if(IsRTSA())
            {
                buttonCount = 4;
            }
            else
            {
                bool isAdvanceDisplayLicensed = ViewDisplayCommon.IsAdvancedDisplayLicensed(m_data);
                buttonCount = isAdvanceDisplayLicensed ? 3 : 2;
            }
            string[] measResultsKeys = new string[buttonCount];
            measResultsKeys[0] = "Peak Table";
            measResultsKeys[1] = "Marker Table";
            if(buttonCount > 2)
                measResultsKeys[2] = "Spectrogram";
            if(buttonCount > 3)
                measResultsKeys[3] = "Density";

            m_measResultsPanel = new OneOfNSelectionPanel("Meas Results", measResultsKeys);

            // when the meas results panel becomes active externally, we want to make sure that the display
            // matches the underlying data
            m_measResultsPanel.ActiveContext += (s, a) =>
            {
                // On activation, each visible key is marked selected only if its label equals the
                // meas-results key's supplemental text. For example, "Marker Table" highlights
                // just that key.
                foreach (OneOfNSelectionButton key in m_measResultsPanel.KeyList)
                {
                    if (key != null && key.Visible)
                    {
                        bool selected = key.LabelText1 == m_measResultBtn.SupplementalText;
                        key.KeyState = selected ? SoftKeyStates.KEY_SELECTED_SELECTED_ENABLED : SoftKeyStates.KEY_SELECTED_NONSELECTED;
                        key.SelectedKeyState = selected;
                    }
                }
            };

            m_measResultsPanel.AnyClick += new System.EventHandler(MeasResultsPanel_AnyClick);

            this.m_measResultBtn.BranchContext = m_measResultsPanel;

            // The result choice is the shared "GpsaMeasResultType" parameter, bound to both the
            // branch key and the panel's buttons.
            m_selectedMeasResult = m_data.SafeGet<IEnumParameter>("GpsaMeasResultType");
            m_measResultBtn.ButtonData = m_selectedMeasResult.Value;

            m_measResultBtn.SelectedEnumParameter = m_selectedMeasResult;

            m_measResultsPanel.NumBtns.SelectedEnumParameter = m_selectedMeasResult;

        }

        private void MeasResultsPanel_AnyClick(object sender, EventArgs e)
        {

            // The clicked label becomes the meas-results key's supplemental text, which the
            // ActiveContext handler in BindMeasResults compares against.
            m_measResultBtn.SupplementalText = ((ImmediateActionButton)sender).LabelText1;
            ((SoftPanelContainer)ParentControl).Previous();
          
        }
		// add TraceNumberChanged event hander for ExportTracePanel
		protected virtual void OnChangedExportTrace(object sender, EventArgs e)
		{
			// The sender is the trace number itself. A value of 7 shows "All" and leaves the
			// selected trace unchanged. A value of 3 shows "3" and sets the selected trace to 3 if
			// it was different.
			string currTrace = Convert.ToString(sender, CultureInfo.InvariantCulture);

			if (currTrace != "7")
			{
				this.m_traceBtn.SupplementalText = currTrace;

                if (m_selectedTrace.Value != (int)sender)
                {
                    m_selectedTrace.Value = (int)sender;
                }
			}


			else
			{
				this.m_traceBtn.SupplementalText = "All";
			}
		}

        // add Selected Trace data changed event
        // when panel not active form other places, the selected trace changed, display this change on trace softkey
        protected virtual void OnSelectedTraceChanged(object sender, EventArgs e)
        {
            // Refreshes the key text and the cached label only while a single trace is shown;
            // "All" stays until the trace panel changes it.
            if (m_traceBtn.SupplementalText != "All" && m_traceBtn.SupplementalText != Convert.ToString(sender, CultureInfo.InvariantCulture))
            {
                m_traceBtn.SupplementalText = m_selectedTrace.Value.ToString(CultureInfo.InvariantCulture);
                m_selectedButtonText = m_traceBtn.LabelText1 + " " + m_traceBtn.SupplementalText;
            }

        }

        /// <summary>
        /// Sets each key's visibility first, then installs a collection: TOI and OBWidth get the
        /// single-trace set, SANalyzer and RTSA the full set, and anything else the soapps set.
        /// </summary>
        private void ChangeVisibleKeys()
        {
            this.ConfigureMeasResultsSKEY();
            this.ConfigureTraceSKEY();
            if (IsSingleTrace())
            {
                m_oneOfNList = m_toiCollection;
            }
            else if (IsSAN())
            {
                m_oneOfNList = m_gpsaCollection;
            }
            else
            {
                m_oneOfNList = m_soAppsCollection;
            }
            this.OneOfNButtonList.Clear();
            this.OneOfNButtonList = m_oneOfNList;
        }

		/// <summary>
		/// Ensures selection state is valid.
		/// </summary>
		private void EnsureSelectionValid()
		{
			// selection is still OK, since visible and enabled
			if (m_selectedButton.Visible && m_selectedButton.Enabled)
				return;

			// At this point the selected key is hidden or disabled. For SANalyzer and RTSA, a
			// selection on the single-trace key moves to the trace key, and any other selection
			// moves to meas results.
			if (IsSAN())
			{
				// switch from the single trace key to the trace key
				if (m_selectedButton == m_singleTraceBtn)
				{
					OnTraceBtn_Click(this, EventArgs.Empty);
				}
				else
				{
					OnMeasResultBtn_Click(this, EventArgs.Empty);
				}
			}
			// pick a valid selection
			else
			{
				// For single-trace measurements, a selection left on the trace branch key moves to
				// the single-trace key through OnTraceBtn_Click. Other measurements fall back to
				// meas results.
				if (IsSingleTrace())
				{
					if (m_selectedButton == m_traceBtn)
					{
						OnTraceBtn_Click(this, EventArgs.Empty);
					}
					else
					{
						OnMeasResultBtn_Click(this, EventArgs.Empty);
					}
				}
				else
				{
					OnMeasResultBtn_Click(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// For measurements that are neither single-trace nor SANalyzer/RTSA, the trace key stays
		/// visible but disabled.
		/// </summary>
		private void ConfigureTraceSKEY()
		{
			if (IsSingleTrace())
			{
				m_singleTraceBtn.Enabled = true;
				m_singleTraceBtn.Visible = true;

				m_traceBtn.Enabled = false;
				m_traceBtn.Visible = false;
			}
			else if (IsSAN())
			{
				m_singleTraceBtn.Enabled = false;
				m_singleTraceBtn.Visible = false;

				m_traceBtn.Enabled = true;
				m_traceBtn.Visible = true;
			}
			else
			{
				m_singleTraceBtn.Enabled = false;
				m_singleTraceBtn.Visible = false;

				m_traceBtn.Enabled = false;
				m_traceBtn.Visible = true;
			}
		}

		/// <summary>
		/// Exactly one of the two meas-results keys is visible and enabled, chosen by IsSAN.
		/// </summary>
		private void ConfigureMeasResultsSKEY()
		{
			if (IsSAN())
			{
				m_soappsMeasResultsBtn.Enabled = false;
				m_soappsMeasResultsBtn.Visible = false;

				m_measResultBtn.Enabled = true;
				m_measResultBtn.Visible = true;
			}
			else
			{
				m_measResultBtn.Enabled = false;
				m_measResultBtn.Visible = false;

				m_soappsMeasResultsBtn.Enabled = true;
				m_soappsMeasResultsBtn.Visible = true;
			}
		}

		/// <summary>
		/// Sets or clears the selected look on whichever meas-results key IsSAN picks.
		/// </summary>
		private void SelectUnselectMeasResultsSKEY(bool isSelected)
		{
			if (isSelected)
			{
				if (IsSAN())
				{
					m_measResultBtn.SelectedKeyState = true;
					m_measResultBtn.KeyState = SoftKeyStates.KEY_SELECTED_SELECTED_ENABLED;
				}
				else
				{
					m_soappsMeasResultsBtn.SelectedKeyState = true;
					m_soappsMeasResultsBtn.KeyState = SoftKeyStates.KEY_SELECTED_SELECTED_ENABLED;
				}
			}
			else
			{
				if (IsSAN())
				{
					m_measResultBtn.SelectedKeyState = false;
					m_measResultBtn.KeyState = SoftKeyStates.KEY_SELECTED_NONSELECTED;
				}
				else
				{
					m_soappsMeasResultsBtn.SelectedKeyState = false;
					m_soappsMeasResultsBtn.KeyState = SoftKeyStates.KEY_SELECTED_NONSELECTED;
				}
			}
		}
		
		public override string SelectedButtonText
		{
			get
			{
				// The text is rebuilt on every read, so it follows the current key texts.
				UpdateSelectedButtonText();
				return base.SelectedButtonText;
			}
			set
			{
				base.SelectedButtonText = value;
			}
		}

		protected virtual void UpdateSelectedButtonText()
		{
			// Each branch needs its key to be both enabled and selected. If no branch matches, the
			// cached text is left unchanged.
			if (m_traceBtn.Enabled && (m_selectedButton == m_traceBtn))
			{
				m_selectedButtonText = m_traceBtn.LabelText1 + " " + m_traceBtn.SupplementalText;
			}
			else if (m_limitBtn.Enabled && (m_selectedButton == m_limitBtn))
			{
				m_selectedButtonText = m_limitBtn.LabelText1 + " " + m_limitBtn.SupplementalText;
			}
			else if (m_ampcorSelectBranchBtn.Enabled && (m_selectedButton == m_ampcorSelectBranchBtn))
			{
				// When _corrSave holds 9, the text uses _mpaCorrSave, so 2 gives "MPA Corr 2".
				// Otherwise _corrSave of 3 gives "Correction 3".
				if (_corrSave.Value == 9)
					m_selectedButtonText = "MPA Corr " + _mpaCorrSave.Value.ToString(CultureInfo.InvariantCulture);
				else
					m_selectedButtonText = "Correction " + _corrSave.Value.ToString(CultureInfo.InvariantCulture);
			}
			else if (m_measResultBtn.Enabled && (m_selectedButton == m_measResultBtn))
			{
				m_selectedButtonText = m_measResultBtn.LabelText1;
			}
            else if (m_soappsMeasResultsBtn.Enabled && (m_selectedButton == m_soappsMeasResultsBtn))
			{
                // Takes the label from m_measResultBtn, so both meas-results keys report the same
                // text.
                m_selectedButtonText = m_measResultBtn.LabelText1;
			}
            else if (m_fmtBtn.Enabled && (m_selectedButton == m_fmtBtn))
            {
                m_selectedButtonText = m_fmtBtn.LabelText1;
            }
            else if (m_ampCorGroupBtn.Enabled && m_selectedButton == m_ampCorGroupBtn)
            {
                m_selectedButtonText = SoftpanelResources.CorrGroup;
            }
		}

		public OneOfNSelectionBranchButton MeasResultBtn
		{
			get 
			{
				return m_measResultBtn;
			}
		}

		public ExportTracePanel TracePanel
		{
			get
			{
				return m_tracePanel;
			}
		}

		public SoftKey TraceBtn
		{
			get
			{
				return m_traceBtn;
			}
		}

        /// <summary>
        /// Only stored here; the value reaches the trace sub-panel when InitializeTracePanel first
        /// runs.
        /// </summary>
        public int TraceNum
        {
			get { return m_traceNum; }
			set { m_traceNum = value; }
        }
		
    }
}
