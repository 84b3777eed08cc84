/*
 * Builds a setup panel that lays out five frequency-scan ranges as rows, each with start, stop,
 * resolution bandwidth, step, timing, points, attenuation, input and preamp controls. The
 * constructor stores the measurement's data dictionary and view, creates the designer controls and
 * shows or hides the preamp and input columns. It then fetches each per-range parameter array from
 * the dictionary by name, builds a local preamp array, and only after that runs the Connect calls
 * and DisableTabStops. The selected-range parameter, which is 1-based, decides which row's start
 * box FocusFirstControl focuses.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Localization;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;

namespace Agilent.SA.Measurements.FrequencyScan
{
    [DesignerCategory("")]
    public partial class ScanTableSetupControl : ResultControl
    {
        /// <summary>
        /// Win32 combo-box message that turns the extended keyboard interface on or off; with it
        /// on, the down arrow opens the list instead of stepping the selection.
        /// </summary>
        private const int CB_SETEXTENDEDUI = 0x155;

        /// <summary>
        /// P/Invoke into user32 SendMessage with a bool wParam, matching the on/off argument that
        /// CB_SETEXTENDEDUI takes; the result is the raw message return value.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage")]
        internal static extern IntPtr SendMessage(IntPtr hWnd, int messageId, bool wParam);

        /// <summary>
        /// Control last given focus; the constructor starts it at range 1's start box.
        /// </summary>
        private Control currentControl;
        /// <summary>
        /// Owning view; its EventConnectionManager is passed to ConnectEvents during construction,
        /// so a null view fails there.
        /// </summary>
        private MeasurementViewContainer parentView;
        /// <summary>
        /// Measurement data dictionary that every parameter below is read from; IsPreampPresent
        /// also reads the platform database through it and returns false if it is null.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// 1-based index of the active range row; FocusFirstControl maps values 1 to 5 onto the row
        /// start boxes.
        /// </summary>
        private IIntParameter m_selectedRange;
        /// <summary>
        /// Per-range parameter arrays fetched by name from the dictionary in the constructor; each
        /// element holds one row's value.
        /// </summary>
        private IFrequencyParameterArray m_rangeStart;
        private IFrequencyParameterArray m_rangeStop;
        private IFrequencyParameterArray m_rangeRBW;
        private IFrequencyParameterArray m_rangeStep;
        private ITimeParameterArray m_rangeMeasTime;
        private IRelativeAmplitudeParameterArray m_rangeAtten;
        private IBooleanParameterArray m_rangeIntPreampState;
        private IEnumParameterArray m_rangeIntPreampBand;
        private IEnumParameterArray m_rangeRFInput;
        /// <summary>
        /// Unlike its neighbours, this array is created locally in the constructor rather than
        /// fetched from the dictionary.
        /// </summary>
        private IEnumParameterArray m_rangeIntPreamp;
        private IBooleanParameterArray m_rangeState;
        private IBooleanParameterArray m_rangeRBWMode;
        private IBooleanParameterArray m_rangeStepMode;
        private IBooleanParameterArray m_rangeMeasTimeMode;
        private IEnumParameter m_stepTimeCtrl;
        private IEnumParameterArray m_rangeAutoStepRules;
        private IIntParameterArray m_rangeScanPoints;
        private IBooleanParameterArray m_rangeScanPointsMode;
        private ITimeParameterArray m_rangeScanTime;
        private IBooleanParameterArray m_rangeScanTimeMode;
        private IIntParameterArray m_rangePPRBW;
        private IDoubleParameterArray m_rangeLogPercent;
        private IBooleanParameterArray m_rangeAutorange;
        private IBooleanParameterArray m_rangeAutoPreamp;
        /// <summary>
        /// Scan-wide settings and run-state flags, held as single parameters rather than per-range
        /// arrays.
        /// </summary>
        private IEnumParameter m_scanType;
        private IBooleanParameter m_isScanStopped;
        private IBooleanParameter m_isRemeasStopped;
        private IBooleanParameter m_isFMStopped;
        private IIntParameter m_rangeNumStateOn;
        private IEnumParameter m_scanSequence;

        private Label m_R2StepUnitLbl;
        private Label m_R1MeasTimeUnitLbl;
        private Label m_R2RBWUnitLbl;
        private Label m_R1RBWUnitLbl;
        private Label m_IntPreampLabel1;
        private Label m_R5ScanPointsUnitLbl;
        private Label m_R5ScanTimeUnitLbl;
        private Label m_R4ScanPointsUnitLbl;
        private Label m_R4ScanTimeUnitLbl;
        private Label m_R3ScanPointsUnitLbl;
        private Label m_R3ScanTimeUnitLbl;
        private Label m_R2ScanPointsUnitLbl;
        private Label m_R2ScanTimeUnitLbl;
        private Label m_R1ScanPointsUnitLbl;
        private Label m_R1ScanTimeUnitLbl;
        private Label m_R5AttenUnitLbl;
        private Label m_R1AttenUnitLbl;
        private Label m_R2AttenUnitLbl;
        private Label m_R3AttenUnitLbl;
        private Label m_R4AttenUnitLbl;
        private Label m_R5RBWUnitLbl;
        private Label m_R5StepUnitLbl;
        private Label m_R5MeasTimeUnitLbl;
        private Label m_R4MeasTimeUnitLbl;
        private Label m_R4StepUnitLbl;
        private Label m_R4RBWUnitLbl;
        private Label m_R3RBWUnitLbl;
        private CheckBox m_R2ScanTimeAutoChkBox;
        private CheckBox m_R2ScanPointsAutoChkBox;
        private CheckBox m_R2StepAutoChkBox;
        private Label m_R1StopUnitLbl;
        private Label m_R5StopUnitLbl;
        private Label m_R5StartUnitLbl;
        private Label m_R2StopUnitLbl;
        private Label m_R3StopUnitLbl;
        private Label m_R4StopUnitLbl;
        private Label m_StopLabel1;
        private TextBox m_R1StopTxtBox;
        private Label m_AutoStepRulesLabel1;
        private Label m_AttenLabel1;
        private TextBox m_R1AttenTxtBox;
        private Label m_R1StartUnitLbl;
        private TextBox m_R1StartTxtBox;
        private Label m_StartLabel1;
        private Label m_RBWLabel1;
        private TextBox m_R1RBWTxtBox;
        private Label m_scanTimeLbl1;
        private Label m_scanPointsLbl1;
        private Label m_measTimeLbl1;
        private Label m_stepSizeLbl1;
        private Label m_R1StepUnitLbl;
        private ParameterComboBox m_R1IntpreampComboBox;
        private ParameterComboBox m_R1InputComboBox;
        private Label m_RFInputLabel1;
        private CheckBox m_R1ScanTimeAutoChkBox;
        private CheckBox m_R1ScanPointsAutoChkBox;
        private CheckBox m_R1MeasTimeAutoChkBox;
        private CheckBox m_R1StepAutoChkBox;
        private CheckBox m_R1RBWAutoChkBox;
        private TextBox m_R2StopTxtBox;
        private TextBox m_R2AttenTxtBox;
        private Label m_R2StartUnitLbl;
        private TextBox m_R2StartTxtBox;
        private TextBox m_R2RBWTxtBox;
        private TextBox m_R2StepTxtBox;
        private Label m_R2MeasTimeUnitLbl;
        private ParameterComboBox m_R2IntpreampComboBox;
        private ParameterComboBox m_R2InputComboBox;
        private CheckBox m_R2MeasTimeAutoChkBox;
        private CheckBox m_R2RBWAutoChkBox;
        private TextBox m_R3StopTxtBox;
        private TextBox m_R3AttenTxtBox;
        private Label m_R3StartUnitLbl;
        private TextBox m_R3StartTxtBox;
        private TextBox m_R3RBWTxtBox;
        private Label m_R3StepUnitLbl;
        private Label m_R3MeasTimeUnitLbl;
        private ParameterComboBox m_R3IntpreampComboBox;
        private ParameterComboBox m_R3InputComboBox;
        private CheckBox m_R3ScanTimeAutoChkBox;
        private CheckBox m_R3ScanPointsAutoChkBox;
        private CheckBox m_R3MeasTimeAutoChkBox;
        private CheckBox m_R3StepAutoChkBox;
        private CheckBox m_R3RBWAutoChkBox;
        private TextBox m_R4StopTxtBox;
        private TextBox m_R4AttenTxtBox;
        private Label m_R4StartUnitLbl;
        private TextBox m_R4StartTxtBox;
        private TextBox m_R4RBWTxtBox;
        private ParameterComboBox m_R4IntpreampComboBox;
        private ParameterComboBox m_R4InputComboBox;
        private CheckBox m_R4ScanTimeAutoChkBox;
        private CheckBox m_R4ScanPointsAutoChkBox;
        private CheckBox m_R4MeasTimeAutoChkBox;
        private CheckBox m_R4StepAutoChkBox;
        private CheckBox m_R4RBWAutoChkBox;
        private TextBox m_R5StopTxtBox;
        private TextBox m_R5AttenTxtBox;
        private TextBox m_R5StartTxtBox;
        private TextBox m_R5RBWTxtBox;
        private ParameterComboBox m_R5IntpreampComboBox;
        private ParameterComboBox m_R5InputComboBox;
        private CheckBox m_R5ScanTimeAutoChkBox;
        private CheckBox m_R5ScanPointsAutoChkBox;
        private CheckBox m_R5MeasTimeAutoChkBox;
        private CheckBox m_R5StepAutoChkBox;
        private CheckBox m_R5RBWAutoChkBox;
        /// <summary>
        /// Per-row enable check boxes; these and the other row controls follow the R1 to R5 naming,
        /// one set per range.
        /// </summary>
        private CheckBox m_Range1ChkBox;
        private CheckBox m_Range2ChkBox;
        private CheckBox m_Range3ChkBox;
        private CheckBox m_Range4ChkBox;
        private CheckBox m_Range5ChkBox;
        private TextBox m_R1StepTxtBox;
        private TextBox m_R1MeasTimeTxtBox;
        private TextBox m_R2MeasTimeTxtBox;
        private TextBox m_R3StepTxtBox;
        private TextBox m_R3MeasTimeTxtBox;
        private TextBox m_R4StepTxtBox;
        private TextBox m_R4MeasTimeTxtBox;
        private TextBox m_R5StepTxtBox;
        private TextBox m_R5MeasTimeTxtBox;
        private TextBox m_R5ScanTimeTxtBox;
        private TextBox m_R5ScanPointsTxtBox;
        private TextBox m_R4ScanTimeTxtBox;
        private TextBox m_R4ScanPointsTxtBox;
        private TextBox m_R1ScanPointsTxtBox;
        private TextBox m_R3ScanTimeTxtBox;
        private TextBox m_R3ScanPointsTxtBox;
        private TextBox m_R2ScanTimeTxtBox;
        private TextBox m_R2ScanPointsTxtBox;
        private TextBox m_R1ScanTimeTxtBox;
        private TextBox m_R1PPRBWTxtBox;
        private TextBox m_R2PPRBWTxtBox;
        private TextBox m_R2LogPTxtBox;
        private TextBox m_R3PPRBWTxtBox;
        private TextBox m_R3LogPTxtBox;
        private TextBox m_R4PPRBWTxtBox;
        private TextBox m_R4LogPTxtBox;
        private TextBox m_R5PPRBWTxtBox;
        private TextBox m_R5LogPTxtBox;
        /// <summary>
        /// Each row's auto-rules panel holds two radio buttons, and because WinForms radio buttons
        /// are exclusive within their container, choosing one clears the other in that row only.
        /// </summary>
        private Panel m_R5AutoRulesPanel;
        private RadioButton m_R5LogPRdBtn;
        private RadioButton m_R5PPRBWRdBtn;
        private Panel m_R4AutoRulesPanel;
        private RadioButton m_R4PPRBWRdBtn;
        private RadioButton m_R4LogPRdBtn;
        private Panel m_R3AutoRulesPanel;
        private RadioButton m_R3PPRBWRdBtn;
        private RadioButton m_R3LogPRdBtn;
        private Panel m_R2AutoRulesPanel;
        private RadioButton m_R2PPRBWRdBtn;
        private RadioButton m_R2LogPRdBtn;
        private Panel m_R1AutoRulesPanel;
        private RadioButton m_R1PPRBWRdBtn;
        private RadioButton m_R1LogPRdBtn;
        private GroupBox Range1_5Group;
        private TextBox m_R1LogPTxtBox;
        private Label m_AutorangeLabel1;
        private Label m_AutoPreampLabel1;
        private ParameterComboBox m_R5AutoPreampComboBox;
        private ParameterComboBox m_R4AutoPreampComboBox;
        private ParameterComboBox m_R3AutoPreampComboBox;
        private ParameterComboBox m_R2AutoPreampComboBox;
        private ParameterComboBox m_R1AutoPreampComboBox;
        private ParameterComboBox m_R5AutorangeComboBox;
        private ParameterComboBox m_R4AutorangeComboBox;
        private ParameterComboBox m_R3AutorangeComboBox;
        private ParameterComboBox m_R2AutorangeComboBox;
        private ParameterComboBox m_R1AutorangeComboBox;


        // Constructor
        public ScanTableSetupControl(IDataDictionary data, MeasurementViewContainer view)
        {
            // Both fields are assigned before InitializeComponent and the visibility updates,
            // because IsPreampPresent reads m_data.
            m_data = data;
            parentView = view;
            InitializeComponent();

            // Visibility is set only after InitializeComponent has created the labels and combo
            // boxes these methods touch; calling them earlier would dereference null fields.
            UpdatePreampVisibility();
            UpdateRFInputVisibility();

            // SafeGet looks each parameter up by its NameStrings key; all lookups finish before
            // any Connect call below, so those calls run with the fields already assigned.
            m_selectedRange = data.SafeGet<IIntParameter>(NameStrings.SelectedRange);
            m_rangeStart = data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStartFreq);
            m_rangeStop = data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStopFreq);
            m_rangeRBW = data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeRBW);
            m_rangeStep = data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStep);
            m_rangeMeasTime = data.SafeGet<ITimeParameterArray>(NameStrings.RangeMeasTime);
            m_rangeAtten = data.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.RangeAtten);
            m_rangeState = data.SafeGet<IBooleanParameterArray>(NameStrings.RangeState);
            m_rangeRBWMode = data.SafeGet<IBooleanParameterArray>(NameStrings.RangeRBWMode);
            m_rangeStepMode = data.SafeGet<IBooleanParameterArray>(NameStrings.RangeStepMode);
            m_rangeMeasTimeMode = data.SafeGet<IBooleanParameterArray>(NameStrings.RangeMeasTimeMode);
            m_rangeIntPreampState = data.SafeGet<IBooleanParameterArray>(NameStrings.RangeIntPreampState);
            m_rangeIntPreampBand = data.SafeGet<IEnumParameterArray>(NameStrings.RangeIntPreampBand);
            m_rangeRFInput = data.SafeGet<IEnumParameterArray>(NameStrings.RangeInput);
            m_stepTimeCtrl = data.SafeGet<IEnumParameter>(NameStrings.StepTimeControl);
            m_rangeAutoStepRules = data.SafeGet<IEnumParameterArray>(NameStrings.RangeAutoStepMode);
            m_rangeScanPoints = data.SafeGet<IIntParameterArray>(NameStrings.RangeScanPoints);
            m_rangeScanPointsMode = data.SafeGet<IBooleanParameterArray>(NameStrings.RangeScanPointsMode);
            m_rangeScanTime = data.SafeGet<ITimeParameterArray>(NameStrings.RangeScanTime);
            m_rangeScanTimeMode = data.SafeGet<IBooleanParameterArray>(NameStrings.RangeScanTimeMode);
            m_rangePPRBW = data.SafeGet<IIntParameterArray>(NameStrings.RangePPRBW);
            m_rangeLogPercent = data.SafeGet<IDoubleParameterArray>(NameStrings.RangeLogPercent);
            m_rangeAutorange = data.SafeGet<IBooleanParameterArray>(NameStrings.RangeAutorange);
            m_rangeAutoPreamp = data.SafeGet<IBooleanParameterArray>(NameStrings.RangeAutoPreamp);
            m_isScanStopped = data.SafeGet<IBooleanParameter>(NameStrings.IsScanStopped);
            m_isRemeasStopped = data.SafeGet<IBooleanParameter>(NameStrings.IsRemeasStopped);
            m_isFMStopped = data.SafeGet<IBooleanParameter>(NameStrings.IsFMStopped);
            m_scanType = data.SafeGet<IEnumParameter>(NameStrings.ScanType);
            m_rangeNumStateOn = data.SafeGet<IIntParameter>(NameStrings.RangeNumberStateOn);
            m_scanSequence = data.SafeGet<IEnumParameter>(NameStrings.ScanSequence);

            // Local preamp-type array seeded with Off; Size 10 grows it, then the loop sets both
            // the default and current value to Off for indices 0 to 4, one per range row.
            m_rangeIntPreamp = EnumParameterArray<PreampType>.EasyCreateEnumParameterArray(PreampType.Off, true);
            m_rangeIntPreamp.Size = 10;
            for (int i = 0; i < 5; i++)
            {
                m_rangeIntPreamp[i].DefaultValue = m_rangeIntPreamp[i].Value = PreampType.Off;
            }

            // Event wiring starts only after every parameter field is assigned; DisableTabStops
            // runs after the four Connect calls.
            ConnectEvents(parentView.EventConnectionManager);
            ConnectTextBoxes();
            ConnectComboBoxes();
            ConnectCheckBoxes();
            ConnectRadioButtons();
            DisableTabStops();

            // Starts by tracking and focusing range 1's start box; FocusFirstControl can later
            // move focus to the selected row.
            currentControl = m_R1StartTxtBox;
            m_R1StartTxtBox.Focus();
        }

        /// <summary>
        /// Draws a bracket on the group box: a top tick from (63,236) to (75,236), a vertical bar
        /// at x 63 down to y 287, and a bottom tick back out to x 75, in group-box client pixels.
        /// The coordinates are fixed, so moving the controls it sits beside in the designer means
        /// editing these numbers.
        /// </summary>
        private void Range1_5Group_Paint(object sender, PaintEventArgs e)
        {
            // The using blocks dispose the Graphics and the Pen at the end of each paint, so
            // repeated repaints do not keep GDI handles alive.
            using (Graphics g1 = this.Range1_5Group.CreateGraphics())
            using (Pen blackPen = new Pen(Color.Black))
            {
                blackPen.Width = 1;
                g1.DrawLine(blackPen, 63, 236, 75, 236);
                g1.DrawLine(blackPen, 63, 236, 63, 287);
                g1.DrawLine(blackPen, 63, 287, 75, 287);
            }
        }

        /// <summary>
        /// Moves keyboard focus to this whole control rather than to one of its inner boxes.
        /// </summary>
        public void getFocus()
        {
            this.Focus();
        }

        // This method applies focus to the first control
        // when the table setup menu is first displayed.
        public void FocusFirstControl()
        {
            // Each check is independent, so exactly one start box is focused for values 1 to 5;
            // for example, a value of 3 focuses m_R3StartTxtBox, while 0, negatives or values
            // above 5 leave focus where it was.
            if (m_selectedRange.Value == 1)
            {
                m_R1StartTxtBox.Focus();
            }
            if (m_selectedRange.Value == 2)
            {
                m_R2StartTxtBox.Focus();
            }
            if (m_selectedRange.Value == 3)
            {
                m_R3StartTxtBox.Focus();
            }
            if (m_selectedRange.Value == 4)
            {
                m_R4StartTxtBox.Focus();
            }
            if (m_selectedRange.Value == 5)
            {
                m_R5StartTxtBox.Focus();
            }
        }

        /// <summary>
        /// Reports a preamp as present only when the dictionary holds a PlatformDatabase hashtable
        /// whose PreampMaxFreq entry is nonzero; a null dictionary, a missing table or a missing
        /// key all give false.
        /// </summary>
        private bool IsPreampPresent()
        {
            bool bFound = false;

            if (m_data != null)
            {
                System.Collections.Hashtable db = m_data.SafeGet<Hashtable>("PlatformDatabase");

                if (db != null &&
                    db.Contains("PreampMaxFreq"))
                {
                    // The unboxing cast requires the entry to be stored as a double; a boxed int
                    // or any other type would throw InvalidCastException here.
                    double preAmpMaxFreq = (double)db["PreampMaxFreq"];

                    // Only exactly zero is read as no preamp; any other value, including a
                    // negative one, counts as present.
                    if (preAmpMaxFreq != 0.0)
                    {
                        bFound = true;
                    }
                }
            }

            return bFound;
        }

        /// <summary>
        /// Shows or hides the internal preamp column and the auto-preamp column together, each
        /// label plus all five row combo boxes, from the single IsPreampPresent answer.
        /// </summary>
        private void UpdatePreampVisibility()
        {
            if (IsPreampPresent())
            {
                this.m_IntPreampLabel1.Visible = true;
                this.m_R1IntpreampComboBox.Visible = true;
                this.m_R2IntpreampComboBox.Visible = true;
                this.m_R3IntpreampComboBox.Visible = true;
                this.m_R4IntpreampComboBox.Visible = true;
                this.m_R5IntpreampComboBox.Visible = true;

                this.m_AutoPreampLabel1.Visible = true;
                this.m_R1AutoPreampComboBox.Visible = true;
                this.m_R2AutoPreampComboBox.Visible = true;
                this.m_R3AutoPreampComboBox.Visible = true;
                this.m_R4AutoPreampComboBox.Visible = true;
                this.m_R5AutoPreampComboBox.Visible = true;
            }
            else
            {
                this.m_IntPreampLabel1.Visible = false;
                this.m_R1IntpreampComboBox.Visible = false;
                this.m_R1IntpreampComboBox.Visible = false;
                this.m_R2IntpreampComboBox.Visible = false;
                this.m_R3IntpreampComboBox.Visible = false;
                this.m_R4IntpreampComboBox.Visible = false;
                this.m_R5IntpreampComboBox.Visible = false;

                this.m_AutoPreampLabel1.Visible = false;
                this.m_R1AutoPreampComboBox.Visible = false;
                this.m_R2AutoPreampComboBox.Visible = false;
                this.m_R3AutoPreampComboBox.Visible = false;
                this.m_R4AutoPreampComboBox.Visible = false;
                this.m_R5AutoPreampComboBox.Visible = false;
            }
        }

        /// <summary>
        /// Shows the RF input label and the five input combo boxes only when the instrument product
        /// family reported by LicenseUtil equals the one enum value checked; every other family
        /// hides them.
        /// </summary>
        private void UpdateRFInputVisibility()
        {
            if (LicenseUtil.InstrumentProductFamily ==
                    Keysight.SA.InstConfInterfaces.ProductFamilyEnum.NFA)
            {
                this.m_RFInputLabel1.Visible = true;
                this.m_R1InputComboBox.Visible = true;
                this.m_R2InputComboBox.Visible = true;
                this.m_R3InputComboBox.Visible = true;
                this.m_R4InputComboBox.Visible = true;
                this.m_R5InputComboBox.Visible = true;
            }
            else
            {
                this.m_RFInputLabel1.Visible = false;
                this.m_R1InputComboBox.Visible = false;
                this.m_R2InputComboBox.Visible = false;
                this.m_R3InputComboBox.Visible = false;
                this.m_R4InputComboBox.Visible = false;
                this.m_R5InputComboBox.Visible = false;
            }
        }

    }
}
