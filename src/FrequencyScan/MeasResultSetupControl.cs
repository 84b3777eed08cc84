/*
 * Lets the user choose what goes into an exported measurement result, and in which format. It
 * keeps a set of instrument parameters in step with check boxes, radio buttons and text boxes.
 * When a parameter changes, its ValueChanged handler marshals the new value onto the UI thread and
 * sets the matching control. When the user toggles a control, its CheckedChanged handler writes
 * straight back to the parameter. Focusing a control switches the parent view's soft-key panel
 * context; header text is edited only through an alpha editor panel, and the logo through a file
 * import. The constructor must fetch every parameter first, then build the controls, subscribe to
 * events, and only then copy the current values in.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.FrequencyScan
{
    /// <summary>
    /// An empty DesignerCategory stops the Visual Studio designer from opening this class in design
    /// view, so the layout in InitializeComponent is maintained by hand. The class derives from
    /// ResultControl, which supplies the _border control that InitializeComponent sizes.
    /// </summary>
    [DesignerCategory("")]
    public class MeasResultSetupControl : ResultControl
    {
        // soft key that closes the alpha editor
        private const SoftKeyPosition AlphaEditorExitKeyPosition = (SoftKeyPosition)6;

        // member variables
        private Control currentControl;
        /// <summary>
        /// Provides two things: PanelBase, whose CurrentContext and SetContext drive every focus
        /// handler, and the EventConnectionManager through which ConnectEvents routes all
        /// subscriptions.
        /// </summary>
        private Agilent.SA.Application.Controls.MeasurementViewContainer parentView;
        /// <summary>
        /// Fetched once from the instrument service provider in the constructor and used only by
        /// OpenLogoFile, to run the logo import and read back the chosen file name.
        /// </summary>
        private ISaveRecallService m_saveRecallService;

        /// <summary>
        /// Dictionary that every parameter field is resolved from by name. The text-box focus
        /// handlers also look their string parameter up here again rather than reusing the cached
        /// fields.
        /// </summary>
        private IDataDictionary m_data;

        /// <summary>
        /// Each of these parameters is bound both ways to exactly one control: a boolean to a check
        /// box, an enum to a group of radio buttons. The UI sets Value in its CheckedChanged
        /// handlers, and the parameter's change event pushes Value back into the control.
        /// </summary>
        private IBooleanParameter m_measResultTraceHeaderState;
        private IBooleanParameter m_measResultTraceSettingState;
        private IBooleanParameter m_measResultTraceDataState;
        private IEnumParameter m_measResultAmpCorrMode;
        private IEnumParameter m_measResultLimitMode;
        private IEnumParameter m_measResultScreenMode;
        private IBooleanParameter m_measResultScanTableState;
        private IBooleanParameter m_measResultSignalListState;
        private IEnumParameter m_measResultFormat;

        /// <summary>
        /// The header texts behind the five text boxes. The title, client, operator and description
        /// texts change only through the alpha editor, because IgnoreKeyStrokes swallows typed
        /// characters in those boxes. The logo text changes only in OpenLogoFile, because its box
        /// is read-only.
        /// </summary>
        private IStringParameter m_traceHeaderTitle;
        private IStringParameter m_traceHeaderClient;
        private IStringParameter m_traceHeaderOperator;
        private IStringParameter m_traceHeaderProductDesc;
        private IStringParameter m_traceHeaderLogo;

        /// <summary>
        /// On/off flags, one per header text, bound to the five header check boxes. The logo flag
        /// also enables or disables the logo text box.
        /// </summary>
        private IBooleanParameter m_traceHeaderTitleState;
        private IBooleanParameter m_traceHeaderClientState;
        private IBooleanParameter m_traceHeaderOperatorState;
        private IBooleanParameter m_traceHeaderProductDescState;
        private IBooleanParameter m_traceHeaderLogoState;

        // controls
        private GroupBox measResultGroup;
        /// <summary>
        /// Each group of radio buttons sits in its own Panel, because WinForms makes radio buttons
        /// mutually exclusive per parent container. That keeps the amplitude correction, limit,
        /// screen and format choices independent of one another.
        /// </summary>
        private GroupBox trace_groupBox;
        private CheckBox traceHeader_checkBox;
        private CheckBox traceHeaderLogo_checkBox;
        private CheckBox traceHeaderDesc_checkBox;
        private CheckBox traceHeaderOperator_checkBox;
        private CheckBox traceHeaderClient_checkBox;
        private CheckBox traceHeaderTitle_checkBox;
        private CheckBox traceData_checkBox;
        private CheckBox traceSettings_checkBox;
        private TextBox traceLogo_textBox;
        private TextBox traceDesc_textBox;
        private TextBox traceOperator_textBox;
        private TextBox traceClient_textBox;
        private TextBox traceTitle_textBox;
        private GroupBox ampCorr_groupBox;
        private Panel corr_panel;
        private RadioButton corrOff_radioButton;
        private RadioButton corrData_radioButton;
        private RadioButton corrDesc_radioButton;
        private GroupBox limit_groupBox;
        private Panel limit_panel;
        private RadioButton limitOff_radioButton;
        private RadioButton limitData_radioButton;
        private RadioButton limitDesc_radioButton;
        private GroupBox screen_groupBox;
        private Panel screen_panel;
        private RadioButton screenOff_radioButton;
        private RadioButton screenTDColor_radioButton;
        private RadioButton screenFlatColor_radioButton;
        private CheckBox scanTable_checkBox;
        private GroupBox format_groupBox;
        private Panel format_panel;
        private RadioButton formatHTML_radioButton;
        private RadioButton formatPDF_radioButton;
        private CheckBox signalList_checkBox;

        /// <summary>
        /// Set by MouseDown on the logo text box and cleared once OpenLogoFile has run the import.
        /// A Click then opens the file import only if a mouse press on the box came first.
        /// </summary>
        private bool mouseWasDown;

        // constructor
        public MeasResultSetupControl(IDataDictionary data, Agilent.SA.Application.Controls.MeasurementViewContainer view)
        {
            // Builds the control from the measurement's data dictionary and the view that hosts
            // it. The order of steps matters: parameters first, controls second, event wiring
            // third, and initial values last.
            m_data = data;
            parentView = view;
            m_saveRecallService = Agilent.SA.InstInterfaces.InstrumentServiceProvider.GetService<ISaveRecallService>();

            // All parameters are fetched before InitializeComponent, because InitializeComponent
            // reads m_traceHeaderLogoState.Value to set the logo text box's initial Enabled state.
            m_measResultTraceHeaderState = m_data.SafeGet<IBooleanParameter>(NameStrings.MeasResultTraceHeaderState);
            m_measResultTraceSettingState = m_data.SafeGet<IBooleanParameter>(NameStrings.MeasResultTraceSettingState);
            m_measResultTraceDataState = m_data.SafeGet<IBooleanParameter>(NameStrings.MeasResultTraceDataState);
            m_measResultAmpCorrMode = m_data.SafeGet<IEnumParameter>(NameStrings.MeasResultAmpCorrMode);
            m_measResultLimitMode = m_data.SafeGet<IEnumParameter>(NameStrings.MeasResultLimitMode);
            m_measResultScreenMode = m_data.SafeGet<IEnumParameter>(NameStrings.MeasResultScreenMode);
            m_measResultScanTableState = m_data.SafeGet<IBooleanParameter>(NameStrings.MeasResultScanTableState);
            m_measResultSignalListState = m_data.SafeGet<IBooleanParameter>(NameStrings.MeasResultSignalListState);
            m_measResultFormat = m_data.SafeGet<IEnumParameter>(NameStrings.MeasResultOutputFormat);

            m_traceHeaderTitle = m_data.SafeGet<IStringParameter>(NameStrings.TraceHeaderTitle);
            m_traceHeaderClient = m_data.SafeGet<IStringParameter>(NameStrings.TraceHeaderClient);
            m_traceHeaderOperator = m_data.SafeGet<IStringParameter>(NameStrings.TraceHeaderOperator);
            m_traceHeaderProductDesc = m_data.SafeGet<IStringParameter>(NameStrings.TraceHeaderProductDesc);
            m_traceHeaderLogo = m_data.SafeGet<IStringParameter>(NameStrings.TraceHeaderLogo);
            m_traceHeaderTitleState = m_data.SafeGet<IBooleanParameter>(NameStrings.TraceHeaderTitleState);
            m_traceHeaderClientState = m_data.SafeGet<IBooleanParameter>(NameStrings.TraceHeaderClientState);
            m_traceHeaderOperatorState = m_data.SafeGet<IBooleanParameter>(NameStrings.TraceHeaderOperatorState);
            m_traceHeaderProductDescState = m_data.SafeGet<IBooleanParameter>(NameStrings.TraceHeaderProductDescState);
            m_traceHeaderLogoState = m_data.SafeGet<IBooleanParameter>(NameStrings.TraceHeaderLogoState);

            // Creates every control that ConnectEvents subscribes to, so it has to run before that
            // call.
            InitializeComponent();
            // Subscribes before the Connect* calls that fill in the controls. As a result, each
            // initial Checked assignment raises CheckedChanged, which writes the value just read
            // back into its parameter.
            ConnectEvents(parentView.EventConnectionManager);
            // Fills the five text boxes from their string parameters. These assignments do not
            // write back, because no TextChanged handler is registered.
            ConnectTextBoxes();
            ConnectCheckBoxes();
            ConnectRadioButtons();
            // Runs after the controls are filled, so it changes only tab behaviour, not any
            // values.
            DisableTabStops();

            // Starting point for FocusChanged and ReFocusAfterValueChanged. Because it is a
            // CheckBox, not a TextBox, FocusChanged selects no text while it stays this control.
            currentControl = traceHeader_checkBox;

            // Focusing the scan table box raises its GotFocus handler once the handle exists,
            // which switches the soft-key context to the export panel.
            scanTable_checkBox.Focus();
        }

        public void getFocus()
        {
            // Focuses this control itself, not any child control.
            Focus();
        }
        // is always called by PrimaryEditControl
        public void FocusFirstControl()
        {
            // Gives the scan table check box the focus, which raises ScanTableCheckBox_GotFocus
            // and so selects the export soft-key panel.
            scanTable_checkBox.Focus();
        }

        /// <summary>
        /// Registers every handler through the manager passed in, rather than with direct += on
        /// each event. Parameters go through the manager's typed overload, while controls are named
        /// by event string ("GotFocus", "CheckedChanged", "KeyPress"). The logo text box's Click
        /// and MouseDown are wired separately in InitializeComponent.
        /// </summary>
        protected void ConnectEvents(EventConnectionManager eventsManager)
        {
            // parameters
            eventsManager.Add(m_measResultTraceHeaderState, TraceHeaderState_ValueChanged);
            eventsManager.Add(m_measResultTraceSettingState, TraceSettingState_ValueChanged);
            eventsManager.Add(m_measResultTraceDataState, TraceDataState_ValueChanged);
            eventsManager.Add(m_measResultAmpCorrMode, AmpCorrMode_ValueChanged);
            eventsManager.Add(m_measResultLimitMode, LimitMode_ValueChanged);
            eventsManager.Add(m_measResultScreenMode, ScreenMode_ValueChanged);
            eventsManager.Add(m_measResultScanTableState, ScanTableState_ValueChanged);
            eventsManager.Add(m_measResultSignalListState, SignalListState_ValueChanged);
            eventsManager.Add(m_traceHeaderTitle, TraceHeaderTitle_ValueChanged);
            eventsManager.Add(m_traceHeaderClient, TraceHeaderClient_ValueChanged);
            eventsManager.Add(m_traceHeaderOperator, TraceHeaderOperator_ValueChanged);
            eventsManager.Add(m_traceHeaderProductDesc, TraceHeaderDesc_ValueChanged);
            eventsManager.Add(m_traceHeaderLogo, TraceHeaderLogo_ValueChanged);
            eventsManager.Add(m_traceHeaderTitleState, TraceHeaderTitleState_ValueChanged);
            eventsManager.Add(m_traceHeaderClientState, TraceHeaderClientState_ValueChanged);
            eventsManager.Add(m_traceHeaderOperatorState, TraceHeaderOperatorState_ValueChanged);
            eventsManager.Add(m_traceHeaderProductDescState, TraceHeaderDescState_ValueChanged);
            eventsManager.Add(m_traceHeaderLogoState, TraceHeaderLogoState_ValueChanged);
            // The output format parameter is registered last; the registrations are independent of
            // one another, so their order within this list has no effect.
            eventsManager.Add(m_measResultFormat, Format_ValueChanged);

            // event function when txt box clicked (got focus)
            eventsManager.Add(traceTitle_textBox, TraceTitleTxtBox_GotFocus, "GotFocus");
            eventsManager.Add(traceClient_textBox, TraceClientTxtBox_GotFocus, "GotFocus");
            eventsManager.Add(traceOperator_textBox, TraceOperatorTxtBox_GotFocus, "GotFocus");
            eventsManager.Add(traceDesc_textBox, TraceDescTxtBox_GotFocus, "GotFocus");
            eventsManager.Add(traceLogo_textBox, TraceLogoTxtBox_GotFocus, "GotFocus");
            
            // event when a checkBox gets focus
            eventsManager.Add(traceHeader_checkBox, TraceHeaderCheckBox_GotFocus, "GotFocus");
            eventsManager.Add(traceSettings_checkBox, TraceSettingsCheckBox_GotFocus, "GotFocus");
            eventsManager.Add(traceData_checkBox, TraceDataCheckBox_GotFocus, "GotFocus");
            eventsManager.Add(scanTable_checkBox, ScanTableCheckBox_GotFocus, "GotFocus");
            eventsManager.Add(signalList_checkBox, SignalListCheckBox_GotFocus, "GotFocus");
            eventsManager.Add(traceHeaderTitle_checkBox, TraceHeaderTitleCheckBox_GotFocus, "GotFocus");
            eventsManager.Add(traceHeaderClient_checkBox, TraceHeaderClientCheckBox_GotFocus, "GotFocus");
            eventsManager.Add(traceHeaderOperator_checkBox, TraceHeaderOperatorCheckBox_GotFocus, "GotFocus");
            eventsManager.Add(traceHeaderDesc_checkBox, TraceHeaderDescCheckBox_GotFocus, "GotFocus");
            eventsManager.Add(traceHeaderLogo_checkBox, TraceHeaderLogoCheckBox_GotFocus, "GotFocus");

            // event when a radio button gets focus
            eventsManager.Add(corrOff_radioButton, CorrOffRadioBtn_GotFocus, "GotFocus");
            eventsManager.Add(corrData_radioButton, CorrDataRadioBtn_GotFocus, "GotFocus");
            eventsManager.Add(corrDesc_radioButton, CorrDescRadioBtn_GotFocus, "GotFocus");
            eventsManager.Add(limitOff_radioButton, LimitOffRadioBtn_GotFocus, "GotFocus");
            eventsManager.Add(limitData_radioButton, LimitDataRadioBtn_GotFocus, "GotFocus");
            eventsManager.Add(limitDesc_radioButton, LimitDescRadioBtn_GotFocus, "GotFocus");
            eventsManager.Add(screenOff_radioButton, ScreenOffRadioBtn_GotFocus, "GotFocus");
            eventsManager.Add(screenFlatColor_radioButton, ScreenFlatColorRadioBtn_GotFocus, "GotFocus");
            eventsManager.Add(screenTDColor_radioButton, ScreenTDColorRadioBtn_GotFocus, "GotFocus");
            eventsManager.Add(formatHTML_radioButton, FormatHTMLRadioBtn_GotFocus, "GotFocus");
            eventsManager.Add(formatPDF_radioButton, FormatPDFRadioBtn_GotFocus, "GotFocus");

            // event when a checkbox gets clicked- checked or unchecked
            eventsManager.Add(traceHeader_checkBox, TraceHeaderCheckBox_CheckedChanged, "CheckedChanged");
            eventsManager.Add(traceSettings_checkBox, TraceSettingsCheckBox_CheckedChanged, "CheckedChanged");
            eventsManager.Add(traceData_checkBox, TraceDataCheckBox_CheckedChanged, "CheckedChanged");
            eventsManager.Add(scanTable_checkBox, ScanTableCheckBox_CheckedChanged, "CheckedChanged");
            eventsManager.Add(signalList_checkBox, SignalListCheckBox_CheckedChanged, "CheckedChanged");
            eventsManager.Add(traceHeaderTitle_checkBox, TraceHeaderTitleCheckBox_CheckedChanged, "CheckedChanged");
            eventsManager.Add(traceHeaderClient_checkBox, TraceHeaderClientCheckBox_CheckedChanged, "CheckedChanged");
            eventsManager.Add(traceHeaderOperator_checkBox, TraceHeaderOperatorCheckBox_CheckedChanged, "CheckedChanged");
            eventsManager.Add(traceHeaderDesc_checkBox, TraceHeaderDescCheckBox_CheckedChanged, "CheckedChanged");
            eventsManager.Add(traceHeaderLogo_checkBox, TraceHeaderLogoCheckBox_CheckedChanged, "CheckedChanged");

            // event when a radio button gets clicked- checked or unchecked
            eventsManager.Add(corrOff_radioButton, CorrOffRadioBtn_CheckedChanged, "CheckedChanged");
            eventsManager.Add(corrData_radioButton, CorrDataRadioBtn_CheckedChanged, "CheckedChanged");
            eventsManager.Add(corrDesc_radioButton, CorrDescRadioBtn_CheckedChanged, "CheckedChanged");
            eventsManager.Add(limitOff_radioButton, LimitOffRadioBtn_CheckedChanged, "CheckedChanged");
            eventsManager.Add(limitData_radioButton, LimitDataRadioBtn_CheckedChanged, "CheckedChanged");
            eventsManager.Add(limitDesc_radioButton, LimitDescRadioBtn_CheckedChanged, "CheckedChanged");
            eventsManager.Add(screenOff_radioButton, ScreenOffRadioBtn_CheckedChanged, "CheckedChanged");
            eventsManager.Add(screenFlatColor_radioButton, ScreenFlatColorRadioBtn_CheckedChanged, "CheckedChanged");
            eventsManager.Add(screenTDColor_radioButton, ScreenTDColorRadioBtn_CheckedChanged, "CheckedChanged");
            eventsManager.Add(formatHTML_radioButton, FormatHTMLRadioBtn_CheckedChanged, "CheckedChanged");
            eventsManager.Add(formatPDF_radioButton, FormatPDFRadioBtn_CheckedChanged, "CheckedChanged");

            // function to check keystrokes
            eventsManager.Add(traceHeader_checkBox, (KeyPressEventHandler)IgnoreKeyStrokes, "KeyPress");
            // The same IgnoreKeyStrokes handler is attached to most check boxes and to the four
            // editable text boxes. Marking key presses as handled stops typed characters from
            // reaching the text boxes, so their contents change only through the alpha editor.
            eventsManager.Add(traceSettings_checkBox, (KeyPressEventHandler)IgnoreKeyStrokes, "KeyPress");
            eventsManager.Add(traceData_checkBox, (KeyPressEventHandler)IgnoreKeyStrokes, "KeyPress");
            eventsManager.Add(scanTable_checkBox, (KeyPressEventHandler)IgnoreKeyStrokes, "KeyPress");
            eventsManager.Add(signalList_checkBox, (KeyPressEventHandler)IgnoreKeyStrokes, "KeyPress");
            eventsManager.Add(traceHeaderTitle_checkBox, (KeyPressEventHandler)IgnoreKeyStrokes, "KeyPress");
            eventsManager.Add(traceHeaderClient_checkBox, (KeyPressEventHandler)IgnoreKeyStrokes, "KeyPress");
            eventsManager.Add(traceHeaderOperator_checkBox, (KeyPressEventHandler)IgnoreKeyStrokes, "KeyPress");
            eventsManager.Add(traceHeaderDesc_checkBox, (KeyPressEventHandler)IgnoreKeyStrokes, "KeyPress");
            eventsManager.Add(traceTitle_textBox, (KeyPressEventHandler)IgnoreKeyStrokes, "KeyPress");
            eventsManager.Add(traceClient_textBox, (KeyPressEventHandler)IgnoreKeyStrokes, "KeyPress");
            eventsManager.Add(traceOperator_textBox, (KeyPressEventHandler)IgnoreKeyStrokes, "KeyPress");
            eventsManager.Add(traceDesc_textBox, (KeyPressEventHandler)IgnoreKeyStrokes, "KeyPress");

            // Listens for the parent view's panel base announcing a newly created panel info; the
            // handler is PanelFocusChanged.
            eventsManager.Add(parentView.PanelBase, new SoftPanelContainer.CreatePanelInfoEventHandler(PanelFocusChanged), "PanelInfoCreated");
        }

        /// <summary>
        /// Builds the layout. One outer group holds the trace group (header check boxes with text
        /// boxes beside them, plus Settings and Trace Data), then three side-by-side radio groups,
        /// two loose check boxes (Scan Table, Signal List) and the output format group. Layout is
        /// suspended while children are added and resumed at the end. The logo text box is made
        /// read-only, takes its Enabled state from the logo flag parameter, and gets Click and
        /// MouseDown handlers directly.
        /// </summary>
        private void InitializeComponent()
        {
            this.measResultGroup = new System.Windows.Forms.GroupBox();
            this.screen_groupBox = new System.Windows.Forms.GroupBox();
            this.screen_panel = new System.Windows.Forms.Panel();
            this.screenOff_radioButton = new System.Windows.Forms.RadioButton();
            this.screenTDColor_radioButton = new System.Windows.Forms.RadioButton();
            this.screenFlatColor_radioButton = new System.Windows.Forms.RadioButton();
            this.limit_groupBox = new System.Windows.Forms.GroupBox();
            this.limit_panel = new System.Windows.Forms.Panel();
            this.limitOff_radioButton = new System.Windows.Forms.RadioButton();
            this.limitData_radioButton = new System.Windows.Forms.RadioButton();
            this.limitDesc_radioButton = new System.Windows.Forms.RadioButton();
            this.ampCorr_groupBox = new System.Windows.Forms.GroupBox();
            this.corr_panel = new System.Windows.Forms.Panel();
            this.corrOff_radioButton = new System.Windows.Forms.RadioButton();
            this.corrData_radioButton = new System.Windows.Forms.RadioButton();
            this.corrDesc_radioButton = new System.Windows.Forms.RadioButton();
            this.trace_groupBox = new System.Windows.Forms.GroupBox();
            this.traceDesc_textBox = new System.Windows.Forms.TextBox();
            this.traceHeaderDesc_checkBox = new System.Windows.Forms.CheckBox();
            this.traceLogo_textBox = new System.Windows.Forms.TextBox();
            this.traceHeaderLogo_checkBox = new System.Windows.Forms.CheckBox();
            this.traceHeaderOperator_checkBox = new System.Windows.Forms.CheckBox();
            this.traceHeaderClient_checkBox = new System.Windows.Forms.CheckBox();
            this.traceHeaderTitle_checkBox = new System.Windows.Forms.CheckBox();
            this.traceData_checkBox = new System.Windows.Forms.CheckBox();
            this.traceSettings_checkBox = new System.Windows.Forms.CheckBox();
            this.traceOperator_textBox = new System.Windows.Forms.TextBox();
            this.traceClient_textBox = new System.Windows.Forms.TextBox();
            this.traceHeader_checkBox = new System.Windows.Forms.CheckBox();
            this.traceTitle_textBox = new System.Windows.Forms.TextBox();
            this.signalList_checkBox = new System.Windows.Forms.CheckBox();
            this.scanTable_checkBox = new System.Windows.Forms.CheckBox();
            this.format_groupBox = new System.Windows.Forms.GroupBox();
            this.format_panel = new System.Windows.Forms.Panel();
            this.formatHTML_radioButton = new System.Windows.Forms.RadioButton();
            this.formatPDF_radioButton = new System.Windows.Forms.RadioButton();
            this.measResultGroup.SuspendLayout();
            this.screen_groupBox.SuspendLayout();
            this.screen_panel.SuspendLayout();
            this.limit_groupBox.SuspendLayout();
            this.limit_panel.SuspendLayout();
            this.ampCorr_groupBox.SuspendLayout();
            this.corr_panel.SuspendLayout();
            this.trace_groupBox.SuspendLayout();
            this.format_groupBox.SuspendLayout();
            this.format_panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(848, 640);
            this._border.TabIndex = 1;
            this._border.TabStop = false;
            // 
            // measResultGroup
            // 
            this.measResultGroup.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.measResultGroup.Controls.Add(this.format_groupBox);
            this.measResultGroup.Controls.Add(this.screen_groupBox);
            this.measResultGroup.Controls.Add(this.limit_groupBox);
            this.measResultGroup.Controls.Add(this.ampCorr_groupBox);
            this.measResultGroup.Controls.Add(this.trace_groupBox);
            this.measResultGroup.Controls.Add(this.signalList_checkBox);
            this.measResultGroup.Controls.Add(this.scanTable_checkBox);
            this.measResultGroup.Location = new System.Drawing.Point(3, 14);
            this.measResultGroup.Name = "measResultGroup";
            this.measResultGroup.Size = new System.Drawing.Size(832, 620);
            this.measResultGroup.TabIndex = 0;
            this.measResultGroup.TabStop = false;
            this.measResultGroup.Text = "Meas Result Content";
            // 
            // screen_groupBox
            // 
            this.screen_groupBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.screen_groupBox.Controls.Add(this.screen_panel);
            this.screen_groupBox.Location = new System.Drawing.Point(18, 368);
            this.screen_groupBox.Name = "screen_groupBox";
            this.screen_groupBox.Size = new System.Drawing.Size(382, 102);
            this.screen_groupBox.TabIndex = 3;
            this.screen_groupBox.TabStop = false;
            this.screen_groupBox.Text = "Screen";
            // 
            // screen_panel
            // 
            this.screen_panel.BackColor = System.Drawing.Color.Transparent;
            this.screen_panel.Controls.Add(this.screenOff_radioButton);
            this.screen_panel.Controls.Add(this.screenTDColor_radioButton);
            this.screen_panel.Controls.Add(this.screenFlatColor_radioButton);
            this.screen_panel.Location = new System.Drawing.Point(6, 20);
            this.screen_panel.Name = "screen_panel";
            this.screen_panel.Size = new System.Drawing.Size(191, 76);
            this.screen_panel.TabIndex = 0;
            // 
            // screenOff_radioButton
            // 
            this.screenOff_radioButton.AutoSize = true;
            this.screenOff_radioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.screenOff_radioButton.Location = new System.Drawing.Point(3, 7);
            this.screenOff_radioButton.Name = "screenOff_radioButton";
            this.screenOff_radioButton.Size = new System.Drawing.Size(40, 19);
            this.screenOff_radioButton.TabIndex = 0;
            this.screenOff_radioButton.TabStop = true;
            this.screenOff_radioButton.Text = "Off";
            this.screenOff_radioButton.UseVisualStyleBackColor = true;
            // 
            // screenTDColor_radioButton
            // 
            this.screenTDColor_radioButton.AutoSize = true;
            this.screenTDColor_radioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.screenTDColor_radioButton.Location = new System.Drawing.Point(3, 54);
            this.screenTDColor_radioButton.Name = "screenTDColor_radioButton";
            this.screenTDColor_radioButton.Size = new System.Drawing.Size(73, 19);
            this.screenTDColor_radioButton.TabIndex = 2;
            this.screenTDColor_radioButton.TabStop = true;
            this.screenTDColor_radioButton.Text = "3D Color";
            this.screenTDColor_radioButton.UseVisualStyleBackColor = true;
            // 
            // screenFlatColor_radioButton
            // 
            this.screenFlatColor_radioButton.AutoSize = true;
            this.screenFlatColor_radioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.screenFlatColor_radioButton.Location = new System.Drawing.Point(3, 29);
            this.screenFlatColor_radioButton.Name = "screenFlatColor_radioButton";
            this.screenFlatColor_radioButton.Size = new System.Drawing.Size(77, 19);
            this.screenFlatColor_radioButton.TabIndex = 1;
            this.screenFlatColor_radioButton.TabStop = true;
            this.screenFlatColor_radioButton.Text = "Flat Color";
            this.screenFlatColor_radioButton.UseVisualStyleBackColor = true;
            // 
            // limit_groupBox
            // 
            this.limit_groupBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.limit_groupBox.Controls.Add(this.limit_panel);
            this.limit_groupBox.Location = new System.Drawing.Point(430, 262);
            this.limit_groupBox.Name = "limit_groupBox";
            this.limit_groupBox.Size = new System.Drawing.Size(382, 102);
            this.limit_groupBox.TabIndex = 2;
            this.limit_groupBox.TabStop = false;
            this.limit_groupBox.Text = "Limits";
            // 
            // limit_panel
            // 
            this.limit_panel.BackColor = System.Drawing.Color.Transparent;
            this.limit_panel.Controls.Add(this.limitOff_radioButton);
            this.limit_panel.Controls.Add(this.limitData_radioButton);
            this.limit_panel.Controls.Add(this.limitDesc_radioButton);
            this.limit_panel.Location = new System.Drawing.Point(6, 20);
            this.limit_panel.Name = "limit_panel";
            this.limit_panel.Size = new System.Drawing.Size(191, 76);
            this.limit_panel.TabIndex = 0;
            // 
            // limitOff_radioButton
            // 
            this.limitOff_radioButton.AutoSize = true;
            this.limitOff_radioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.limitOff_radioButton.Location = new System.Drawing.Point(3, 1);
            this.limitOff_radioButton.Name = "limitOff_radioButton";
            this.limitOff_radioButton.Size = new System.Drawing.Size(40, 19);
            this.limitOff_radioButton.TabIndex = 0;
            this.limitOff_radioButton.TabStop = true;
            this.limitOff_radioButton.Text = "Off";
            this.limitOff_radioButton.UseVisualStyleBackColor = true;
            // 
            // limitData_radioButton
            // 
            this.limitData_radioButton.AutoSize = true;
            this.limitData_radioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.limitData_radioButton.Location = new System.Drawing.Point(3, 48);
            this.limitData_radioButton.Name = "limitData_radioButton";
            this.limitData_radioButton.Size = new System.Drawing.Size(74, 19);
            this.limitData_radioButton.TabIndex = 2;
            this.limitData_radioButton.TabStop = true;
            this.limitData_radioButton.Text = "Full Data";
            this.limitData_radioButton.UseVisualStyleBackColor = true;
            // 
            // limitDesc_radioButton
            // 
            this.limitDesc_radioButton.AutoSize = true;
            this.limitDesc_radioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.limitDesc_radioButton.Location = new System.Drawing.Point(3, 23);
            this.limitDesc_radioButton.Name = "limitDesc_radioButton";
            this.limitDesc_radioButton.Size = new System.Drawing.Size(176, 19);
            this.limitDesc_radioButton.TabIndex = 1;
            this.limitDesc_radioButton.TabStop = true;
            this.limitDesc_radioButton.Text = "Decription && Comment Only";
            this.limitDesc_radioButton.UseVisualStyleBackColor = true;
            // 
            // ampCorr_groupBox
            // 
            this.ampCorr_groupBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ampCorr_groupBox.Controls.Add(this.corr_panel);
            this.ampCorr_groupBox.Location = new System.Drawing.Point(18, 262);
            this.ampCorr_groupBox.Name = "ampCorr_groupBox";
            this.ampCorr_groupBox.Size = new System.Drawing.Size(382, 100);
            this.ampCorr_groupBox.TabIndex = 1;
            this.ampCorr_groupBox.TabStop = false;
            this.ampCorr_groupBox.Text = "Amplitude Correction";
            // 
            // corr_panel
            // 
            this.corr_panel.BackColor = System.Drawing.Color.Transparent;
            this.corr_panel.Controls.Add(this.corrOff_radioButton);
            this.corr_panel.Controls.Add(this.corrData_radioButton);
            this.corr_panel.Controls.Add(this.corrDesc_radioButton);
            this.corr_panel.Location = new System.Drawing.Point(6, 20);
            this.corr_panel.Name = "corr_panel";
            this.corr_panel.Size = new System.Drawing.Size(191, 71);
            this.corr_panel.TabIndex = 0;
            // 
            // corrOff_radioButton
            // 
            this.corrOff_radioButton.AutoSize = true;
            this.corrOff_radioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.corrOff_radioButton.Location = new System.Drawing.Point(3, 3);
            this.corrOff_radioButton.Name = "corrOff_radioButton";
            this.corrOff_radioButton.Size = new System.Drawing.Size(40, 19);
            this.corrOff_radioButton.TabIndex = 0;
            this.corrOff_radioButton.TabStop = true;
            this.corrOff_radioButton.Text = "Off";
            this.corrOff_radioButton.UseVisualStyleBackColor = true;
            // 
            // corrData_radioButton
            // 
            this.corrData_radioButton.AutoSize = true;
            this.corrData_radioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.corrData_radioButton.Location = new System.Drawing.Point(3, 47);
            this.corrData_radioButton.Name = "corrData_radioButton";
            this.corrData_radioButton.Size = new System.Drawing.Size(74, 19);
            this.corrData_radioButton.TabIndex = 2;
            this.corrData_radioButton.TabStop = true;
            this.corrData_radioButton.Text = "Full Data";
            this.corrData_radioButton.UseVisualStyleBackColor = true;
            // 
            // corrDesc_radioButton
            // 
            this.corrDesc_radioButton.AutoSize = true;
            this.corrDesc_radioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.corrDesc_radioButton.Location = new System.Drawing.Point(3, 25);
            this.corrDesc_radioButton.Name = "corrDesc_radioButton";
            this.corrDesc_radioButton.Size = new System.Drawing.Size(176, 19);
            this.corrDesc_radioButton.TabIndex = 1;
            this.corrDesc_radioButton.TabStop = true;
            this.corrDesc_radioButton.Text = "Decription && Comment Only";
            this.corrDesc_radioButton.UseVisualStyleBackColor = true;
            // 
            // trace_groupBox
            // 
            this.trace_groupBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.trace_groupBox.Controls.Add(this.traceLogo_textBox);
            this.trace_groupBox.Controls.Add(this.traceHeaderLogo_checkBox);
            this.trace_groupBox.Controls.Add(this.traceDesc_textBox);
            this.trace_groupBox.Controls.Add(this.traceHeaderDesc_checkBox);
            this.trace_groupBox.Controls.Add(this.traceHeaderOperator_checkBox);
            this.trace_groupBox.Controls.Add(this.traceHeaderClient_checkBox);
            this.trace_groupBox.Controls.Add(this.traceHeaderTitle_checkBox);
            this.trace_groupBox.Controls.Add(this.traceData_checkBox);
            this.trace_groupBox.Controls.Add(this.traceSettings_checkBox);
            this.trace_groupBox.Controls.Add(this.traceOperator_textBox);
            this.trace_groupBox.Controls.Add(this.traceClient_textBox);
            this.trace_groupBox.Controls.Add(this.traceHeader_checkBox);
            this.trace_groupBox.Controls.Add(this.traceTitle_textBox);
            this.trace_groupBox.Location = new System.Drawing.Point(18, 20);
            this.trace_groupBox.Name = "trace_groupBox";
            this.trace_groupBox.Size = new System.Drawing.Size(794, 235);
            this.trace_groupBox.TabIndex = 0;
            this.trace_groupBox.TabStop = false;
            this.trace_groupBox.Text = "Trace";
            // 
            // traceDesc_textBox
            // 
            this.traceDesc_textBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.traceDesc_textBox.Location = new System.Drawing.Point(130, 123);
            this.traceDesc_textBox.Name = "traceDesc_textBox";
            this.traceDesc_textBox.Size = new System.Drawing.Size(521, 23);
            this.traceDesc_textBox.TabIndex = 0;
            //
            // traceHeaderDesc_checkBox
            // 
            this.traceHeaderDesc_checkBox.AutoSize = true;
            this.traceHeaderDesc_checkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.traceHeaderDesc_checkBox.Location = new System.Drawing.Point(35, 125);
            this.traceHeaderDesc_checkBox.Name = "traceHeaderDesc_checkBox";
            this.traceHeaderDesc_checkBox.Size = new System.Drawing.Size(98, 21);
            this.traceHeaderDesc_checkBox.TabIndex = 6;
            this.traceHeaderDesc_checkBox.Text = "Description";
            this.traceHeaderDesc_checkBox.UseVisualStyleBackColor = true;
            // 
            // traceHeaderOperator_checkBox
            // 
            this.traceHeaderOperator_checkBox.AutoSize = true;
            this.traceHeaderOperator_checkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.traceHeaderOperator_checkBox.Location = new System.Drawing.Point(35, 98);
            this.traceHeaderOperator_checkBox.Name = "traceHeaderOperator_checkBox";
            this.traceHeaderOperator_checkBox.Size = new System.Drawing.Size(84, 21);
            this.traceHeaderOperator_checkBox.TabIndex = 5;
            this.traceHeaderOperator_checkBox.Text = "Operator";
            this.traceHeaderOperator_checkBox.UseVisualStyleBackColor = true;
            // 
            // traceHeaderClient_checkBox
            // 
            this.traceHeaderClient_checkBox.AutoSize = true;
            this.traceHeaderClient_checkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.traceHeaderClient_checkBox.Location = new System.Drawing.Point(35, 71);
            this.traceHeaderClient_checkBox.Name = "traceHeaderClient_checkBox";
            this.traceHeaderClient_checkBox.Size = new System.Drawing.Size(62, 21);
            this.traceHeaderClient_checkBox.TabIndex = 4;
            this.traceHeaderClient_checkBox.Text = "Client";
            this.traceHeaderClient_checkBox.UseVisualStyleBackColor = true;
            // 
            // traceHeaderTitle_checkBox
            // 
            this.traceHeaderTitle_checkBox.AutoSize = true;
            this.traceHeaderTitle_checkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.traceHeaderTitle_checkBox.Location = new System.Drawing.Point(35, 44);
            this.traceHeaderTitle_checkBox.Name = "traceHeaderTitle_checkBox";
            this.traceHeaderTitle_checkBox.Size = new System.Drawing.Size(54, 21);
            this.traceHeaderTitle_checkBox.TabIndex = 2;
            this.traceHeaderTitle_checkBox.Text = "Title";
            this.traceHeaderTitle_checkBox.UseVisualStyleBackColor = true;
            // 
            // traceData_checkBox
            // 
            this.traceData_checkBox.AutoSize = true;
            this.traceData_checkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.traceData_checkBox.Location = new System.Drawing.Point(13, 206);
            this.traceData_checkBox.Name = "traceData_checkBox";
            this.traceData_checkBox.Size = new System.Drawing.Size(98, 21);
            this.traceData_checkBox.TabIndex = 8;
            this.traceData_checkBox.Text = "Trace Data";
            this.traceData_checkBox.UseVisualStyleBackColor = true;
            // 
            // traceHeaderLogo_checkBox
            // 
            this.traceHeaderLogo_checkBox.AutoSize = true;
            this.traceHeaderLogo_checkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.traceHeaderLogo_checkBox.Location = new System.Drawing.Point(35, 152);
            this.traceHeaderLogo_checkBox.Name = "traceHeaderLogo_checkBox";
            this.traceHeaderLogo_checkBox.Size = new System.Drawing.Size(54, 21);
            this.traceHeaderLogo_checkBox.TabIndex = 2;
            this.traceHeaderLogo_checkBox.Text = "Logo";
            this.traceHeaderLogo_checkBox.UseVisualStyleBackColor = true;
            // 
            // traceSettings_checkBox
            // 
            this.traceSettings_checkBox.AutoSize = true;
            this.traceSettings_checkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.traceSettings_checkBox.Location = new System.Drawing.Point(13, 179);
            this.traceSettings_checkBox.Name = "traceSettings_checkBox";
            this.traceSettings_checkBox.Size = new System.Drawing.Size(78, 21);
            this.traceSettings_checkBox.TabIndex = 7;
            this.traceSettings_checkBox.Text = "Settings";
            this.traceSettings_checkBox.UseVisualStyleBackColor = true;
            // 
            // traceOperator_textBox
            // 
            this.traceOperator_textBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.traceOperator_textBox.Location = new System.Drawing.Point(130, 96);
            this.traceOperator_textBox.Name = "traceOperator_textBox";
            this.traceOperator_textBox.Size = new System.Drawing.Size(521, 23);
            this.traceOperator_textBox.TabIndex = 0;
            // 
            // traceClient_textBox
            // 
            this.traceClient_textBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.traceClient_textBox.Location = new System.Drawing.Point(130, 69);
            this.traceClient_textBox.Name = "traceClient_textBox";
            this.traceClient_textBox.Size = new System.Drawing.Size(521, 23);
            this.traceClient_textBox.TabIndex = 0;
            // 
            // traceHeader_checkBox
            // 
            this.traceHeader_checkBox.AutoSize = true;
            this.traceHeader_checkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.traceHeader_checkBox.Location = new System.Drawing.Point(13, 21);
            this.traceHeader_checkBox.Name = "traceHeader_checkBox";
            this.traceHeader_checkBox.Size = new System.Drawing.Size(148, 21);
            this.traceHeader_checkBox.TabIndex = 1;
            this.traceHeader_checkBox.Text = "Header Information";
            this.traceHeader_checkBox.UseVisualStyleBackColor = true;
            // 
            // traceTitle_textBox
            // 
            this.traceTitle_textBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.traceTitle_textBox.Location = new System.Drawing.Point(130, 42);
            this.traceTitle_textBox.Name = "traceTitle_textBox";
            this.traceTitle_textBox.Size = new System.Drawing.Size(521, 23);
            this.traceTitle_textBox.TabIndex = 0;
            // 
            // traceLogo_textBox
            // 
            this.traceLogo_textBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.traceLogo_textBox.Location = new System.Drawing.Point(130, 150);
            this.traceLogo_textBox.Name = "traceLogo_textBox";
            this.traceLogo_textBox.Size = new System.Drawing.Size(521, 23);
            this.traceLogo_textBox.TabIndex = 0;
            this.traceLogo_textBox.Enabled = m_traceHeaderLogoState.Value;
            this.traceLogo_textBox.ReadOnly = true;
            this.traceLogo_textBox.Click += OpenLogoFile;
            this.traceLogo_textBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.traceLogo_textBox_MouseDown);
            // 
            // signalList_checkBox
            // 
            this.signalList_checkBox.AutoSize = true;
            this.signalList_checkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.signalList_checkBox.Location = new System.Drawing.Point(24, 507);
            this.signalList_checkBox.Name = "signalList_checkBox";
            this.signalList_checkBox.Size = new System.Drawing.Size(92, 21);
            this.signalList_checkBox.TabIndex = 5;
            this.signalList_checkBox.Text = "Signal List";
            this.signalList_checkBox.UseVisualStyleBackColor = true;
            // 
            // scanTable_checkBox
            // 
            this.scanTable_checkBox.AutoSize = true;
            this.scanTable_checkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.scanTable_checkBox.Location = new System.Drawing.Point(24, 480);
            this.scanTable_checkBox.Name = "scanTable_checkBox";
            this.scanTable_checkBox.Size = new System.Drawing.Size(99, 21);
            this.scanTable_checkBox.TabIndex = 4;
            this.scanTable_checkBox.Text = "Scan Table";
            this.scanTable_checkBox.UseVisualStyleBackColor = true;
            // 
            // format_groupBox
            // 
            this.format_groupBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.format_groupBox.Controls.Add(this.format_panel);
            this.format_groupBox.Location = new System.Drawing.Point(18, 532);
            this.format_groupBox.Name = "format_groupBox";
            this.format_groupBox.Size = new System.Drawing.Size(794, 81);
            this.format_groupBox.TabIndex = 6;
            this.format_groupBox.TabStop = false;
            this.format_groupBox.Text = "Output Format";
            // 
            // format_panel
            // 
            this.format_panel.BackColor = System.Drawing.Color.Transparent;
            this.format_panel.Controls.Add(this.formatHTML_radioButton);
            this.format_panel.Controls.Add(this.formatPDF_radioButton);
            this.format_panel.Location = new System.Drawing.Point(6, 20);
            this.format_panel.Name = "format_panel";
            this.format_panel.Size = new System.Drawing.Size(191, 52);
            this.format_panel.TabIndex = 0;
            // 
            // formatHTML_radioButton
            // 
            this.formatHTML_radioButton.AutoSize = true;
            this.formatHTML_radioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.formatHTML_radioButton.Location = new System.Drawing.Point(3, 7);
            this.formatHTML_radioButton.Name = "formatHTML_radioButton";
            this.formatHTML_radioButton.Size = new System.Drawing.Size(59, 19);
            this.formatHTML_radioButton.TabIndex = 0;
            this.formatHTML_radioButton.TabStop = true;
            this.formatHTML_radioButton.Text = "HTML";
            this.formatHTML_radioButton.UseVisualStyleBackColor = true;
            // 
            // formatPDF_radioButton
            // 
            this.formatPDF_radioButton.AutoSize = true;
            this.formatPDF_radioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.formatPDF_radioButton.Location = new System.Drawing.Point(3, 29);
            this.formatPDF_radioButton.Name = "formatPDF_radioButton";
            this.formatPDF_radioButton.Size = new System.Drawing.Size(49, 19);
            this.formatPDF_radioButton.TabIndex = 1;
            this.formatPDF_radioButton.TabStop = true;
            this.formatPDF_radioButton.Text = "PDF";
            this.formatPDF_radioButton.UseVisualStyleBackColor = true;
            // 
            // MeasResultSetupControl
            // 
            this.Controls.Add(this.measResultGroup);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "MeasResultSetupControl";
            this.Size = new System.Drawing.Size(848, 640);
            this.Controls.SetChildIndex(this.measResultGroup, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.measResultGroup.ResumeLayout(false);
            this.measResultGroup.PerformLayout();
            this.screen_groupBox.ResumeLayout(false);
            this.screen_panel.ResumeLayout(false);
            this.screen_panel.PerformLayout();
            this.limit_groupBox.ResumeLayout(false);
            this.limit_panel.ResumeLayout(false);
            this.limit_panel.PerformLayout();
            this.ampCorr_groupBox.ResumeLayout(false);
            this.corr_panel.ResumeLayout(false);
            this.corr_panel.PerformLayout();
            this.trace_groupBox.ResumeLayout(false);
            this.trace_groupBox.PerformLayout();
            this.format_groupBox.ResumeLayout(false);
            this.format_panel.ResumeLayout(false);
            this.format_panel.PerformLayout();
            this.ResumeLayout(false);

        }

        // control updating functions
        // data property change events get called on command executor thread, not UI thread, so we have to call back to UI thread
        private void TraceHeaderState_ValueChanged(object sender, EventArgs e)
        {
            // The same pattern is used for every parameter below: queue the update with
            // SafeBeginInvoke and read the parameter's current Value inside the delegate. The
            // control therefore shows the latest value when the delegate runs. Setting a check
            // box's Checked to the value it already has raises no CheckedChanged, so the
            // write-back through TraceHeaderCheckBox_CheckedChanged stops after one round.
            this.SafeBeginInvoke((MethodInvoker)delegate ()
            {
                traceHeader_checkBox.Checked = m_measResultTraceHeaderState.Value;
            });
        }

        private void TraceSettingState_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)delegate ()
            {
                traceSettings_checkBox.Checked = m_measResultTraceSettingState.Value;
            });
        }

        private void TraceDataState_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)delegate ()
            {
                traceData_checkBox.Checked = m_measResultTraceDataState.Value;
            });
        }

        private void AmpCorrMode_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)delegate ()
            {
                // The enum value is cast to the amplitude correction mode, and exactly one button
                // is checked while the other two are cleared. A value that matches none of the
                // three cases leaves all three buttons as they were.
                switch ((MeasResultAmpCorrMode)(m_measResultAmpCorrMode.Value))
                {
                    case MeasResultAmpCorrMode.Off: // Off
                        corrOff_radioButton.Checked = true;
                        corrDesc_radioButton.Checked = false;
                        corrData_radioButton.Checked = false;
                        break;
                    case MeasResultAmpCorrMode.DescriptionComment: // Desc & Comment Only
                        corrOff_radioButton.Checked = false;
                        corrDesc_radioButton.Checked = true;
                        corrData_radioButton.Checked = false;
                        break;
                    case MeasResultAmpCorrMode.FullData: // Full data
                        corrOff_radioButton.Checked = false;
                        corrDesc_radioButton.Checked = false;
                        corrData_radioButton.Checked = true;
                        break;
                }
            });
        }

        private void LimitMode_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)delegate ()
            {
                // Same mapping as AmpCorrMode_ValueChanged, applied to the limits group. Off,
                // DescriptionComment and FullData map to the Off, description and full data
                // buttons.
                switch ((MeasResultLimitMode)(m_measResultLimitMode.Value))
                {
                    case MeasResultLimitMode.Off: // Off
                        limitOff_radioButton.Checked = true;
                        limitDesc_radioButton.Checked = false;
                        limitData_radioButton.Checked = false;
                        break;
                    case MeasResultLimitMode.DescriptionComment: // Desc & Comment Only
                        limitOff_radioButton.Checked = false;
                        limitDesc_radioButton.Checked = true;
                        limitData_radioButton.Checked = false;
                        break;
                    case MeasResultLimitMode.FullData: // Full data
                        limitOff_radioButton.Checked = false;
                        limitDesc_radioButton.Checked = false;
                        limitData_radioButton.Checked = true;
                        break;
                }
            });
        }

        private void ScreenMode_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)delegate ()
            {
                // Maps the screen mode onto its three buttons. FlatColor selects the Flat Color
                // button and ThreeDColor selects the button labelled 3D Color. Any other value
                // changes nothing.
                switch ((MeasResultScreenMode)(m_measResultScreenMode.Value))
                {
                    case MeasResultScreenMode.Off: // Off
                        screenOff_radioButton.Checked = true;
                        screenFlatColor_radioButton.Checked = false;
                        screenTDColor_radioButton.Checked = false;
                        break;
                    case MeasResultScreenMode.FlatColor: // Flat Color
                        screenOff_radioButton.Checked = false;
                        screenFlatColor_radioButton.Checked = true;
                        screenTDColor_radioButton.Checked = false;
                        break;
                    case MeasResultScreenMode.ThreeDColor: // 3D Color
                        screenOff_radioButton.Checked = false;
                        screenFlatColor_radioButton.Checked = false;
                        screenTDColor_radioButton.Checked = true;
                        break;
                }
            });
        }

        private void ScanTableState_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)delegate ()
            {
                scanTable_checkBox.Checked = m_measResultScanTableState.Value;
            });
        }

        private void SignalListState_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)delegate ()
            {
                signalList_checkBox.Checked = m_measResultSignalListState.Value;
            });
        }

        private void Format_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)delegate ()
            {
                // The output format has only two cases, Html and PDF. Any other value leaves both
                // buttons unchanged.
                switch ((MeasResultOutputFormat)(m_measResultFormat.Value))
                {
                    case MeasResultOutputFormat.Html: // HTML
                        formatHTML_radioButton.Checked = true;
                        formatPDF_radioButton.Checked = false;
                        break;
                    case MeasResultOutputFormat.PDF: // PDF
                        formatHTML_radioButton.Checked = false;
                        formatPDF_radioButton.Checked = true;
                        break;
                }
            });

        }

        private void TraceHeaderTitle_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)delegate ()
            {
                // Writes the parameter text into the box on the UI thread. The box's key presses
                // are swallowed, so this is the only route by which the title text changes on
                // screen.
                traceTitle_textBox.Text = m_traceHeaderTitle.Value;
            });
        }

        private void TraceHeaderClient_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)delegate ()
            {
                traceClient_textBox.Text = m_traceHeaderClient.Value;
            });
        }

        private void TraceHeaderOperator_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)delegate ()
            {
                traceOperator_textBox.Text = m_traceHeaderOperator.Value;
            });
        }

        private void TraceHeaderDesc_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)delegate ()
            {
                traceDesc_textBox.Text = m_traceHeaderProductDesc.Value;
            });
        }

        private void TraceHeaderLogo_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)delegate ()
            {
                // Runs after OpenLogoFile assigns the chosen file name to the logo parameter,
                // showing that name in the read-only logo box.
                traceLogo_textBox.Text = m_traceHeaderLogo.Value;
            });
        }

        private void TraceHeaderTitleState_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)delegate ()
            {
                traceHeaderTitle_checkBox.Checked = m_traceHeaderTitleState.Value;
            });
        }

        private void TraceHeaderClientState_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)delegate ()
            {
                traceHeaderClient_checkBox.Checked = m_traceHeaderClientState.Value;
            });
        }

        private void TraceHeaderOperatorState_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)delegate ()
            {
                traceHeaderOperator_checkBox.Checked = m_traceHeaderOperatorState.Value;
            });
        }

        private void TraceHeaderDescState_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)delegate ()
            {
                traceHeaderDesc_checkBox.Checked = m_traceHeaderProductDescState.Value;
            });
        }

        private void TraceHeaderLogoState_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)delegate ()
            {
                // Only updates the check box. The logo text box's Enabled state follows in
                // TraceHeaderLogoCheckBox_CheckedChanged, and only if Checked actually changes.
                traceHeaderLogo_checkBox.Checked = m_traceHeaderLogoState.Value;
            });
        }

        //  go-to-focus functions for menus and radio groups and bring to front and select all of the textboxes-->

        private void FocusChanged(object sender, EventArgs e)
        {
            // Compares the exact runtime type, so a class derived from TextBox would not have its
            // text selected. The check looks at currentControl, not at the sender.
            if (currentControl.GetType() == typeof(TextBox))
            {
                ((TextBox)currentControl).SelectAll();
            }
        }
        /// <summary>
        /// Three steps, in order. First, if the alpha editor is already open for another field,
        /// press its exit soft key. Next, make sure the header edit panel is the current context.
        /// Finally, open the alpha editor bound to the title parameter. Re-checking
        /// CurrentContext.Name after the exit press means the second test sees whatever context the
        /// exit left behind.
        /// </summary>
        private void TraceTitleTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);

            if (parentView.PanelBase.CurrentContext.Name == "AlphaEditorPanel")
            {
                // Leaves the active alpha editor before a new one is opened for this field.
                parentView.PanelBase.CurrentContext.PerformClick(AlphaEditorExitKeyPosition);
            }

            if (parentView.PanelBase.CurrentContext.Name != "TraceEditHeaderPanel")
            {
                // Switches to the header edit panel only when it is not already current, so
                // repeated focus moves within the header rows do not re-create it.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceEditHeaderPanelInfo), parentView));
            }

            // note: this call to set becomes the alpha editor
            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AlphaEditorPanel), parentView, m_data.SafeGet<IStringParameter>(NameStrings.TraceHeaderTitle)));
        }

        /// <summary>
        /// Same three-step sequence as TraceTitleTxtBox_GotFocus, but the alpha editor is bound to
        /// the client parameter.
        /// </summary>
        private void TraceClientTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);

            if (parentView.PanelBase.CurrentContext.Name == "AlphaEditorPanel")
            {
                parentView.PanelBase.CurrentContext.PerformClick(AlphaEditorExitKeyPosition);
            }

            if (parentView.PanelBase.CurrentContext.Name != "TraceEditHeaderPanel")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceEditHeaderPanelInfo), parentView));
            }

            // note: this call to set becomes the alpha editor
            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AlphaEditorPanel), parentView, m_data.SafeGet<IStringParameter>(NameStrings.TraceHeaderClient)));
        }

        /// <summary>
        /// Same sequence as the title box, with the alpha editor bound to the operator parameter.
        /// </summary>
        private void TraceOperatorTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);

            if (parentView.PanelBase.CurrentContext.Name == "AlphaEditorPanel")
            {
                parentView.PanelBase.CurrentContext.PerformClick(AlphaEditorExitKeyPosition);
            }

            if (parentView.PanelBase.CurrentContext.Name != "TraceEditHeaderPanel")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceEditHeaderPanelInfo), parentView));
            }

            // note: this call to set becomes the alpha editor
            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AlphaEditorPanel), parentView, m_data.SafeGet<IStringParameter>(NameStrings.TraceHeaderOperator)));
        }

        /// <summary>
        /// Same sequence as the title box, with the alpha editor bound to the product description
        /// parameter.
        /// </summary>
        private void TraceDescTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);

            if (parentView.PanelBase.CurrentContext.Name == "AlphaEditorPanel")
            {
                parentView.PanelBase.CurrentContext.PerformClick(AlphaEditorExitKeyPosition);

            }

            if (parentView.PanelBase.CurrentContext.Name != "TraceEditHeaderPanel")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceEditHeaderPanelInfo), parentView));
            }

            // note: this call to set becomes the alpha editor
            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AlphaEditorPanel), parentView, m_data.SafeGet<IStringParameter>(NameStrings.TraceHeaderProductDesc)));
        }

        /// <summary>
        /// Does not open an alpha editor, because the logo is chosen through OpenLogoFile. Whenever
        /// the current context is named anything other than LogoDisplayPanel, it switches to the
        /// header edit panel.
        /// </summary>
        private void TraceLogoTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);

            if (parentView.PanelBase.CurrentContext.Name != "LogoDisplayPanel")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceEditHeaderPanelInfo), parentView));
            }
        }

        /// <summary>
        /// The three trace check boxes (header, settings, data) share one soft-key panel. Each
        /// handler selects it only when it is not already current.
        /// </summary>
        private void TraceHeaderCheckBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);

            if (parentView.PanelBase.CurrentContext.Name != "MeasResultTracePanel")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasResultTracePanelInfo), parentView));
            }
        }

        private void TraceSettingsCheckBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);

            if (parentView.PanelBase.CurrentContext.Name != "MeasResultTracePanel")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasResultTracePanelInfo), parentView));
            }
        }

        private void TraceDataCheckBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);

            if (parentView.PanelBase.CurrentContext.Name != "MeasResultTracePanel")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasResultTracePanelInfo), parentView));
            }
        }

        /// <summary>
        /// Scan Table and Signal List both lead to the export measurement result panel, again only
        /// when that panel is not already the current context.
        /// </summary>
        private void ScanTableCheckBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);

            if (parentView.PanelBase.CurrentContext.Name != "FreqScanExportMeasResultPanel")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FreqScanExportMeasResultPanelInfo), parentView));
            }
        }

        private void SignalListCheckBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);

            if (parentView.PanelBase.CurrentContext.Name != "FreqScanExportMeasResultPanel")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FreqScanExportMeasResultPanelInfo)));
            }
        }

        /// <summary>
        /// The five header-field check boxes (title, client, operator, description, logo) all lead
        /// to the header edit panel, the same panel the text boxes beside them use.
        /// </summary>
        private void TraceHeaderTitleCheckBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);

            if (parentView.PanelBase.CurrentContext.Name != "TraceEditHeaderPanel")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceEditHeaderPanelInfo), parentView));
            }
        }

        private void TraceHeaderClientCheckBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);

            if (parentView.PanelBase.CurrentContext.Name != "TraceEditHeaderPanel")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceEditHeaderPanelInfo), parentView));
            }
        }

        private void TraceHeaderOperatorCheckBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);

            if (parentView.PanelBase.CurrentContext.Name != "TraceEditHeaderPanel")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceEditHeaderPanelInfo), parentView));
            }
        }

        private void TraceHeaderDescCheckBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);

            if (parentView.PanelBase.CurrentContext.Name != "TraceEditHeaderPanel")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceEditHeaderPanelInfo), parentView));
            }
        }

        private void TraceHeaderLogoCheckBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);

            if (parentView.PanelBase.CurrentContext.Name != "TraceEditHeaderPanel")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceEditHeaderPanelInfo), parentView));
            }
        }

        /// <summary>
        /// Unlike the check-box handlers, the radio-button handlers call SetContext every time they
        /// gain focus, without checking the current context's name. Each group has its own panel
        /// info type: amplitude correction, limits, screen and output format.
        /// </summary>
        private void CorrOffRadioBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);

            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasResultAmpCorrPanelInfo), null, 1));
        }

        private void CorrDataRadioBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);

            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasResultAmpCorrPanelInfo), null, 1));
        }

        private void CorrDescRadioBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);

            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasResultAmpCorrPanelInfo), null, 1));
        }

        private void LimitOffRadioBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);

            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasResultLimitPanelInfo), null, 1));
        }

        private void LimitDataRadioBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);

            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasResultLimitPanelInfo), null, 1));

        }

        private void LimitDescRadioBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);

            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasResultLimitPanelInfo), null, 1));

        }

        private void ScreenOffRadioBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);

            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasResultScreenPanelInfo), null, 1));

        }

        private void ScreenFlatColorRadioBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);

            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasResultScreenPanelInfo), null, 1));

        }

        private void ScreenTDColorRadioBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);

            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasResultScreenPanelInfo), null, 1));

        }

        private void FormatHTMLRadioBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);

            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasResultOutputFormatPanelInfo), null, 1));

        }

        private void FormatPDFRadioBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);

            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasResultOutputFormatPanelInfo), null, 1));
        }

        //  call back functions for menus and radio groups -------------->


        // call any 'update' of parameter from control resource event below here
        private void TraceHeaderCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Writes the new check state straight to the parameter. The parameter's change event
            // then calls back into TraceHeaderState_ValueChanged, which sets the same value and so
            // raises no further CheckedChanged.
            m_measResultTraceHeaderState.Value = traceHeader_checkBox.Checked;

        }

        private void TraceSettingsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            m_measResultTraceSettingState.Value = traceSettings_checkBox.Checked;
        }

        private void TraceDataCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            m_measResultTraceDataState.Value = traceData_checkBox.Checked;
        }

        private void ScanTableCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            m_measResultScanTableState.Value = scanTable_checkBox.Checked;
        }

        private void SignalListCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            m_measResultSignalListState.Value = signalList_checkBox.Checked;
        }

        private void TraceHeaderTitleCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            m_traceHeaderTitleState.Value = traceHeaderTitle_checkBox.Checked;
        }

        private void TraceHeaderClientCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            m_traceHeaderClientState.Value = traceHeaderClient_checkBox.Checked;
        }

        private void TraceHeaderOperatorCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            m_traceHeaderOperatorState.Value = traceHeaderOperator_checkBox.Checked;
        }

        private void TraceHeaderDescCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            m_traceHeaderProductDescState.Value = traceHeaderDesc_checkBox.Checked;
        }

        private void TraceHeaderLogoCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Writes the flag first, then enables the logo box from the parameter's Value. If the
            // flag is cleared, the disabled box cannot be clicked, so no logo import can start.
            m_traceHeaderLogoState.Value = traceHeaderLogo_checkBox.Checked;
            traceLogo_textBox.Enabled = m_traceHeaderLogoState.Value;
        }

        private void CorrOffRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on both the button being cleared and the one being checked.
            // Testing Checked means only the newly selected button writes the mode. For example,
            // moving from Off to Full Data raises two events, but only FullData is assigned.
            if (corrOff_radioButton.Checked == true)
            {
                m_measResultAmpCorrMode.Value = MeasResultAmpCorrMode.Off;
            }
        }

        private void CorrDescRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (corrDesc_radioButton.Checked == true)
            {
                m_measResultAmpCorrMode.Value = MeasResultAmpCorrMode.DescriptionComment;
            }
        }

        private void CorrDataRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (corrData_radioButton.Checked == true)
            {
                m_measResultAmpCorrMode.Value = MeasResultAmpCorrMode.FullData;
            }
        }

        private void LimitOffRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            // The same guard used for the amplitude correction buttons: only the button that
            // became checked sets the limit mode.
            if (limitOff_radioButton.Checked == true)
            {
                m_measResultLimitMode.Value = MeasResultLimitMode.Off;
            }
        }

        private void LimitDescRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (limitDesc_radioButton.Checked == true)
            {
                m_measResultLimitMode.Value = MeasResultLimitMode.DescriptionComment;
            }
        }

        private void LimitDataRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (limitData_radioButton.Checked == true)
            {
                m_measResultLimitMode.Value = MeasResultLimitMode.FullData;
            }
        }

        private void ScreenOffRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            // Only the checked button sets the screen mode. This keeps Off, FlatColor and
            // ThreeDColor from overwriting one another while the group switches.
            if (screenOff_radioButton.Checked == true)
            {
                m_measResultScreenMode.Value = MeasResultScreenMode.Off;
            }
        }

        private void ScreenFlatColorRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (screenFlatColor_radioButton.Checked == true)
            {
                m_measResultScreenMode.Value = MeasResultScreenMode.FlatColor;
            }
        }

        private void ScreenTDColorRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (screenTDColor_radioButton.Checked == true)
            {
                m_measResultScreenMode.Value = MeasResultScreenMode.ThreeDColor;
            }
        }

        private void FormatHTMLRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            // The format has only two buttons, so each switch raises one cleared event and one
            // checked event, and only the checked one writes Html or PDF.
            if (formatHTML_radioButton.Checked == true)
            {
                m_measResultFormat.Value = MeasResultOutputFormat.Html;
            }
        }

        private void FormatPDFRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (formatPDF_radioButton.Checked == true)
            {
                m_measResultFormat.Value = MeasResultOutputFormat.PDF;
            }
        }

        private void PanelFocusChanged(object sender, PanelInfoCreatedEventArgs args)
        {
        }

        private void ReFocusAfterValueChanged(object sender, EventArgs e)
        {
            // Queues a focus return to currentControl on the UI thread, in the same way as the
            // ValueChanged handlers.
            this.SafeBeginInvoke((MethodInvoker)delegate ()
            {
                currentControl.Focus();
            });
        }

        private void traceLogo_textBox_MouseDown(object sender, MouseEventArgs e)
        {
            mouseWasDown = true;
        }

        private void OpenLogoFile(object sender, EventArgs e)
        {
            // Runs the import only when a MouseDown on the logo box came before this Click, then
            // clears the flag. If ImportDataFromFile throws, the flag stays set.
            if (mouseWasDown)
            {
                m_saveRecallService.ImportDataFromFile(FreqScanMeasurement.LogoImageDataContainerType, 0);
                // Stores the file name the save/recall service reports as selected. The
                // parameter's change event then shows it in the box through
                // TraceHeaderLogo_ValueChanged.
                m_traceHeaderLogo.Value = m_saveRecallService.GetSelectedFileName;
                mouseWasDown = false;
            }
        }

        // this disables key strokes in the various check boxes and text boxes, but still allows the tab key
        private void IgnoreKeyStrokes(object sender, KeyPressEventArgs e)
        {
            // Character 9 is the tab character. Every other character is marked handled, so it is
            // not inserted into a text box.
            if (e.KeyChar != (char)9)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Clears TabStop on each direct child in this control's Controls collection whose exact
        /// type is neither ComboBox nor TextBox. Children nested inside group boxes or panels are
        /// not visited by this loop.
        /// </summary>
        private void DisableTabStops()
        {
            // goal: allow only up and down arrow movement between controls.  
            foreach (Control c in Controls)
            {
                if (!(c.GetType() == typeof(ComboBox) || c.GetType() == typeof(TextBox)))
                {
                    c.TabStop = false;
                }
            }
        }

        /// <summary>
        /// Sets the radio buttons from the current enum values during construction. This runs after
        /// ConnectEvents, so each button that becomes checked raises CheckedChanged and writes its
        /// mode back to the parameter.
        /// </summary>
        private void ConnectRadioButtons()
        {
            switch ((MeasResultAmpCorrMode)(m_measResultAmpCorrMode.Value))
            {
                case MeasResultAmpCorrMode.Off: // Off
                    corrOff_radioButton.Checked = true;
                    corrDesc_radioButton.Checked = false;
                    corrData_radioButton.Checked = false;
                    break;
                case MeasResultAmpCorrMode.DescriptionComment: // Desc & Comment Only
                    corrOff_radioButton.Checked = false;
                    corrDesc_radioButton.Checked = true;
                    corrOff_radioButton.Checked = false;
                    break;
                case MeasResultAmpCorrMode.FullData: // Full data
                    corrOff_radioButton.Checked = false;
                    corrDesc_radioButton.Checked = false;
                    corrData_radioButton.Checked = true;
                    break;
            }
            // Initial sync of the limits group from the limit mode parameter, following the same
            // case layout as the amplitude correction switch above.
            switch ((MeasResultLimitMode)(m_measResultLimitMode.Value))
            {
                case MeasResultLimitMode.Off: // Off
                    limitOff_radioButton.Checked = true;
                    limitDesc_radioButton.Checked = false;
                    limitData_radioButton.Checked = false;
                    break;
                case MeasResultLimitMode.DescriptionComment: // Desc & Comment Only
                    limitOff_radioButton.Checked = false;
                    limitDesc_radioButton.Checked = true;
                    limitOff_radioButton.Checked = false;
                    break;
                case MeasResultLimitMode.FullData: // Full data
                    limitOff_radioButton.Checked = false;
                    limitDesc_radioButton.Checked = false;
                    limitData_radioButton.Checked = true;
                    break;
            }
            // Initial sync of the screen group. A mode outside the three cases leaves all three
            // buttons at the unchecked state they were created with.
            switch ((MeasResultScreenMode)(m_measResultScreenMode.Value))
            {
                case MeasResultScreenMode.Off: // Off
                    screenOff_radioButton.Checked = true;
                    screenFlatColor_radioButton.Checked = false;
                    screenTDColor_radioButton.Checked = false;
                    break;
                case MeasResultScreenMode.FlatColor: // Flat Color
                    screenOff_radioButton.Checked = false;
                    screenFlatColor_radioButton.Checked = true;
                    screenTDColor_radioButton.Checked = false;
                    break;
                case MeasResultScreenMode.ThreeDColor: // 3D Color
                    screenOff_radioButton.Checked = false;
                    screenFlatColor_radioButton.Checked = false;
                    screenTDColor_radioButton.Checked = true;
                    break;
            }
            // Initial sync of the output format. Setting one button checked through its
            // CheckedChanged handler writes Html or PDF back to the parameter.
            switch ((MeasResultOutputFormat)(m_measResultFormat.Value))
            {
                case MeasResultOutputFormat.Html: // HTML
                    formatHTML_radioButton.Checked = true;
                    formatPDF_radioButton.Checked = false;
                    break;
                case MeasResultOutputFormat.PDF: // PDF
                    formatHTML_radioButton.Checked = false;
                    formatPDF_radioButton.Checked = true;
                    break;
            }
        }


        /// <summary>
        /// Copies each boolean parameter into its check box. Because events are already connected,
        /// any box whose state changes from its initial unchecked state writes the same value back.
        /// The logo check box's handler also sets the logo text box's Enabled state here.
        /// </summary>
        private void ConnectCheckBoxes()
        {
            traceHeader_checkBox.Checked = m_measResultTraceHeaderState.Value;
            traceSettings_checkBox.Checked = m_measResultTraceSettingState.Value;
            traceData_checkBox.Checked = m_measResultTraceDataState.Value;
            scanTable_checkBox.Checked = m_measResultScanTableState.Value;
            signalList_checkBox.Checked = m_measResultSignalListState.Value;
            traceHeaderDesc_checkBox.Checked = m_traceHeaderProductDescState.Value;
            traceHeaderOperator_checkBox.Checked = m_traceHeaderOperatorState.Value;
            traceHeaderClient_checkBox.Checked = m_traceHeaderClientState.Value;
            traceHeaderTitle_checkBox.Checked = m_traceHeaderTitleState.Value;
            traceHeaderLogo_checkBox.Checked = m_traceHeaderLogoState.Value;

        }

        /// <summary>
        /// Copies the five header strings into their text boxes once at construction. Later changes
        /// arrive through the matching ValueChanged handlers.
        /// </summary>
        private void ConnectTextBoxes()
        {
            traceDesc_textBox.Text = m_traceHeaderProductDesc.Value;
            traceOperator_textBox.Text = m_traceHeaderOperator.Value;
            traceClient_textBox.Text = m_traceHeaderClient.Value;
            traceTitle_textBox.Text = m_traceHeaderTitle.Value;
            traceLogo_textBox.Text = m_traceHeaderLogo.Value;
        }
    }
}
