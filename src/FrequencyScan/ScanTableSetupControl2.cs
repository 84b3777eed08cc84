/*
 * Builds the setup page for scan ranges 6 through 10: a grid of text boxes, check boxes, radio
 * buttons and parameter combo boxes, one row of controls per range. The constructor takes the
 * measurement's parameters out of the data dictionary by name and keeps them in fields. Depending
 * on the platform database and the product family, it shows or hides the preamp and RF input
 * columns. It then builds a local preamp array and calls the connect routines in a fixed order.
 * The focus helpers use the selected range number to choose which row's start box gets the caret.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Components;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.FrequencyScan
{
    [System.ComponentModel.DesignerCategory("")]
    public partial class ScanTableSetupControl2 : ResultControl
    {
        /// <summary>
        /// The order of steps matters. m_data must be set before UpdatePreampVisibility, because
        /// IsPreampPresent reads the platform database from it. InitializeComponent must run before
        /// both visibility updates, because they set Visible on the designer controls. The
        /// parameter fields are all assigned before the Connect calls at the end run.
        /// </summary>
        public ScanTableSetupControl2(IDataDictionary data, MeasurementViewContainer view)
        {
            m_data = data;
            parentView = view;
            InitializeComponent();

            // Visibility depends only on the platform database and the product family, not on any
            // parameter, so it is settled before the parameter lookups.
            UpdatePreampVisibility();
            UpdateRFInputVisibility();

            // Each SafeGet binds a field to the dictionary entry stored under that name. Most
            // entries are arrays, while selected range, step time control, scan type, scan
            // sequence, the on-count and the stop flags are single values.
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
            // Step time control is one value for the whole measurement rather than one value per
            // range.
            m_stepTimeCtrl = data.SafeGet <IEnumParameter>(NameStrings.StepTimeControl);
            m_rangeAutoStepRules = data.SafeGet<IEnumParameterArray>(NameStrings.RangeAutoStepMode);
            m_rangeScanPoints = data.SafeGet<IIntParameterArray>(NameStrings.RangeScanPoints);
            m_rangeScanPointsMode = data.SafeGet<IBooleanParameterArray>(NameStrings.RangeScanPointsMode);
            m_rangeScanTime = data.SafeGet<ITimeParameterArray>(NameStrings.RangeScanTime);
            m_rangeScanTimeMode = data.SafeGet<IBooleanParameterArray>(NameStrings.RangeScanTimeMode);
            m_rangePPRBW = data.SafeGet<IIntParameterArray>(NameStrings.RangePPRBW);
            m_rangeLogPercent = data.SafeGet<IDoubleParameterArray>(NameStrings.RangeLogPercent);
            m_rangeAutorange = data.SafeGet<IBooleanParameterArray>(NameStrings.RangeAutorange);
            m_rangeAutoPreamp = data.SafeGet<IBooleanParameterArray>(NameStrings.RangeAutoPreamp);
            // These three stop flags and the scan type, on-count and sequence below are read from
            // the same dictionary as the per-range arrays.
            m_isScanStopped = data.SafeGet<IBooleanParameter>(NameStrings.IsScanStopped);
            m_isRemeasStopped = data.SafeGet<IBooleanParameter>(NameStrings.IsRemeasStopped);
            m_isFMStopped = data.SafeGet<IBooleanParameter>(NameStrings.IsFMStopped);
            m_scanType = data.SafeGet<IEnumParameter>(NameStrings.ScanType);
            m_rangeNumStateOn = data.SafeGet<IIntParameter>(NameStrings.RangeNumberStateOn);
            m_scanSequence = data.SafeGet<IEnumParameter>(NameStrings.ScanSequence);
            //Override Intpreamp Array values to not respond to changes.
            this.m_rangeIntPreamp = EnumParameterArray<PreampType>.EasyCreateEnumParameterArray(PreampType.Off, true);
            // Ten slots cover range numbers up to 10, the highest that FocusFirstControl handles.
            this.m_rangeIntPreamp.Size = 10;
            // The bound of 10 must match the Size set just above, or the indexer would go past the
            // array.
            for (int i = 0; i < 10; i++)
            {
                // The chained assignment stores Off in Value first and then copies that into
                // DefaultValue. A reset of a slot therefore also lands on Off.
                this.m_rangeIntPreamp[i].DefaultValue = this.m_rangeIntPreamp[i].Value = PreampType.Off;
            }

            // Event wiring goes through the parent view's connection manager, so parentView must
            // already be assigned, which happens at the start of the constructor.
            ConnectEvents(parentView.EventConnectionManager);
            ConnectTextBoxes();
            ConnectComboBoxes();
            ConnectCheckBoxes();
            ConnectRadioButtons();
            // Tab stops are switched off only after every control group has been connected.
            DisableTabStops();
            // The page opens with range 6's start box recorded as the current control and given
            // focus, whatever range is selected. FocusFirstControl is the call that follows the
            // selected range.
            currentControl = m_R6StartTxtBox;
            m_R6StartTxtBox.Focus();
        }

        /// <summary>
        /// Draws a left-facing bracket on the group box. It runs from (75,236) left to (63,236),
        /// down 51 pixels to (63,287), and back right to (75,287), so it spans 12 pixels across. It
        /// draws through a new Graphics from CreateGraphics rather than the one in the event args,
        /// which is why it disposes that Graphics itself.
        /// </summary>
        private void Range6_10Group_Paint(object sender, PaintEventArgs e)
        {
            System.Drawing.Graphics groupDraw = Range6_10Group.CreateGraphics();
            System.Drawing.Pen drawPen = new System.Drawing.Pen(System.Drawing.Color.Black);
            drawPen.Width = 1.0F;
            groupDraw.DrawLine(drawPen, 63, 236, 75, 236);
            groupDraw.DrawLine(drawPen, 63, 236, 63, 287);
            groupDraw.DrawLine(drawPen, 63, 287, 75, 287);
            groupDraw.Dispose();
        }

        /// <summary>
        /// Focuses this control as a whole, not any child control; FocusFirstControl picks a child.
        /// </summary>
        public void getFocus()
        {
            base.Focus();
        }
        /// <summary>
        /// Each range number is tested on its own, and only values 6 to 10 move focus. For example,
        /// a selected range of 8 focuses m_R8StartTxtBox. Any value outside 6 to 10 leaves focus
        /// where it was.
        /// </summary>
        public void FocusFirstControl()
        {
            if (m_selectedRange.Value == 6)
            {
                m_R6StartTxtBox.Focus();
            }
            if (m_selectedRange.Value == 7)
            {
                m_R7StartTxtBox.Focus();
            }
            if (m_selectedRange.Value == 8)
            {
                m_R8StartTxtBox.Focus();
            }
            if (m_selectedRange.Value == 9)
            {
                m_R9StartTxtBox.Focus();
            }
            if (m_selectedRange.Value == 10)
            {
                m_R10StartTxtBox.Focus();
            }
        }

        /// <summary>
        /// Reports a preamp only when the platform database exists, has a "PreampMaxFreq" entry,
        /// and that entry is non-zero. A null m_data, a missing table or a missing key all give
        /// false.
        /// </summary>
        private bool IsPreampPresent()
        {
            bool IspreampPresent = false;

            if (m_data != null)
            {
                // The lookup is by the literal key "PlatformDatabase", and the result is null when
                // nothing usable is found, which the next check guards against.
                System.Collections.Hashtable pdb = m_data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
                if (pdb != null)
                {
                    // This is the same table under a second name; nothing is copied.
                    System.Collections.Hashtable siteInfoHashtable = pdb;
                    if (siteInfoHashtable.Contains("PreampMaxFreq"))
                    {
                        // The entry must hold a boxed double, or this cast throws.
                        double preampMaxFreq = (double)siteInfoHashtable["PreampMaxFreq"];
                        // The comparison with zero is exact, so any non-zero maximum, even a tiny
                        // or negative one, counts as a preamp being present.
                        if (preampMaxFreq != 0)
                        {
                            IspreampPresent = true;
                        }
                    }
                }
            }

            return IspreampPresent;
        }

        /// <summary>
        /// Shows or hides two columns as a unit: the internal preamp label and combo boxes, and the
        /// auto preamp label and combo boxes, for ranges 6 to 10. The choice rests solely on
        /// IsPreampPresent. The constructor calls this once, so the columns do not change after the
        /// page is built.
        /// </summary>
        private void UpdatePreampVisibility()
        {
            if (IsPreampPresent() == true)
            {
                m_IntPreampLabel2.Visible = true;
                m_R6IntpreampComboBox.Visible = true;
                m_R7IntpreampComboBox.Visible = true;
                m_R8IntpreampComboBox.Visible = true;
                m_R9IntpreampComboBox.Visible = true;
                m_R10IntpreampComboBox.Visible = true;

                m_AutoPreampLabel1.Visible = true;
                m_R6AutoPreampComboBox.Visible = true;
                m_R7AutoPreampComboBox.Visible = true;
                m_R8AutoPreampComboBox.Visible = true;
                m_R9AutoPreampComboBox.Visible = true;
                m_R10AutoPreampComboBox.Visible = true;
            }
            else
            {
                m_IntPreampLabel2.Visible = false;
                m_R6IntpreampComboBox.Visible = false;
                m_R7IntpreampComboBox.Visible = false;
                m_R8IntpreampComboBox.Visible = false;
                m_R9IntpreampComboBox.Visible = false;
                m_R10IntpreampComboBox.Visible = false;

                m_AutoPreampLabel1.Visible = false;
                m_R6AutoPreampComboBox.Visible = false;
                m_R7AutoPreampComboBox.Visible = false;
                m_R8AutoPreampComboBox.Visible = false;
                m_R9AutoPreampComboBox.Visible = false;
                m_R10AutoPreampComboBox.Visible = false;
            }
        }

        /// <summary>
        /// The RF input label and the combo boxes for ranges 6 to 10 are shown only when the
        /// licensed product family is SA. Every other family hides the whole column.
        /// </summary>
        private void UpdateRFInputVisibility()
        {
            if (LicenseUtil.InstrumentProductFamily == Keysight.SA.InstConfInterfaces.ProductFamilyEnum.SA)
            {
                m_RFInputLabel2.Visible = true;
                m_R6InputComboBox.Visible = true;
                m_R7InputComboBox.Visible = true;
                m_R8InputComboBox.Visible = true;
                m_R9InputComboBox.Visible = true;
                m_R10InputComboBox.Visible = true;
            }
            else
            {
                m_RFInputLabel2.Visible = false;
                m_R6InputComboBox.Visible = false;
                m_R7InputComboBox.Visible = false;
                m_R8InputComboBox.Visible = false;
                m_R9InputComboBox.Visible = false;
                m_R10InputComboBox.Visible = false;
            }
        }

        /// <summary>
        /// Imports the Win32 SendMessage function with a boolean wParam. With CB_SETEXTENDEDUI as
        /// the message id, it switches a combo box window's extended user interface on (true) or
        /// off (false).
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        internal static extern IntPtr SendMessage(IntPtr hWnd, int messageId, bool wParam);
        /// <summary>
        /// Win32 combo box message id for setting the extended user interface, passed as messageId
        /// to SendMessage.
        /// </summary>
        private const int CB_SETEXTENDEDUI = 0x155;
        /// <summary>
        /// Starts as range 6's start box, set at the end of the constructor.
        /// </summary>
        private Control currentControl;
        /// <summary>
        /// The container whose event connection manager wires this page's events.
        /// </summary>
        private MeasurementViewContainer parentView;
        /// <summary>
        /// The dictionary that every parameter field is fetched from. IsPreampPresent also reads
        /// the platform database from it.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// The selected range number, which FocusFirstControl compares against 6 through 10.
        /// </summary>
        private IIntParameter m_selectedRange;
        private IFrequencyParameterArray m_rangeStart;
        private IFrequencyParameterArray m_rangeStop;
        private IFrequencyParameterArray m_rangeRBW;
        private IFrequencyParameterArray m_rangeStep;
        private ITimeParameterArray m_rangeMeasTime;
        private IRelativeAmplitudeParameterArray m_rangeAtten;
        /// <summary>
        /// Preamp state and band are fetched from the dictionary, unlike m_rangeIntPreamp below.
        /// </summary>
        private IBooleanParameterArray m_rangeIntPreampState;
        private IEnumParameterArray m_rangeIntPreampBand;
        private IEnumParameterArray m_rangeRFInput;
        /// <summary>
        /// Built inside the constructor rather than fetched, with ten slots each held at
        /// PreampType.Off as both value and default.
        /// </summary>
        private IEnumParameterArray m_rangeIntPreamp;
        /// <summary>
        /// Per-range boolean arrays come from the dictionary under the matching RangeState and mode
        /// names.
        /// </summary>
        private IBooleanParameterArray m_rangeState;
        private IBooleanParameterArray m_rangeRBWMode;
        private IBooleanParameterArray m_rangeStepMode;
        private IBooleanParameterArray m_rangeMeasTimeMode;
        /// <summary>
        /// Single enum parameter, not an array, fetched under StepTimeControl.
        /// </summary>
        private IEnumParameter m_stepTimeCtrl;
        private IEnumParameterArray m_rangeAutoStepRules;
        private IIntParameterArray m_rangeScanPoints;
        private IBooleanParameterArray m_rangeScanPointsMode;
        private ITimeParameterArray m_rangeScanTime;
        private IBooleanParameterArray m_rangeScanTimeMode;
        /// <summary>
        /// The points per RBW and log percent arrays pair with the per-range PPRBW and LogP text
        /// box and radio button controls declared below.
        /// </summary>
        private IIntParameterArray m_rangePPRBW;
        private IDoubleParameterArray m_rangeLogPercent;
        private IBooleanParameterArray m_rangeAutorange;
        private IBooleanParameterArray m_rangeAutoPreamp;
        /// <summary>
        /// Scan-wide settings fetched once in the constructor alongside the per-range arrays.
        /// </summary>
        private IEnumParameter m_scanType;
        private IBooleanParameter m_isScanStopped;
        private IBooleanParameter m_isFMStopped;
        private IIntParameter m_rangeNumStateOn;
        private IEnumParameter m_scanSequence;

        /// <summary>
        /// The designer-created controls start here. Names carry the range number they belong to
        /// (R6 to R10), and InitializeComponent creates them before the constructor touches them.
        /// </summary>
        private Panel m_R6AutoRulesPanel;
        private GroupBox Range6_10Group;
        private Label m_AutoPreampLabel1;
        private Label m_AutorangeLabel1;
        private Label m_R7AttenUnitLbl;
        private Label m_AutoStepRulesLabel2;
        private Panel m_R7AutoRulesPanel;
        private TextBox m_R7PPRBWTxtBox;
        private RadioButton m_R7PPRBWRdBtn;
        private RadioButton m_R7LogPRdBtn;
        private TextBox m_R7LogPTxtBox;
        private Label m_scanPointsLbl2;
        private Label m_scanTimeLbl2;
        private Label m_stepSizeLbl2;
        private Label m_measTimeLbl2;
        private CheckBox m_R6MeasTimeAutoChkBox;
        private CheckBox m_R7MeasTimeAutoChkBox;
        private CheckBox m_R8MeasTimeAutoChkBox;
        private CheckBox m_R9MeasTimeAutoChkBox;
        private CheckBox m_R10MeasTimeAutoChkBox;
        private Label m_RFInputLabel2;
        private Label m_R6ScanPointsUnitLbl;
        private Label m_R9ScanPointsUnitLbl;
        private Label m_R8ScanPointsUnitLbl;
        private Label m_R8AttenUnitLbl;
        private Label m_R9AttenUnitLbl;
        private Label m_R10AttenUnitLbl;
        private Label m_R6AttenUnitLbl;
        private Label m_R9StopUnitLbl;
        private Label m_R9StartUnitLbl;
        private Label m_R9RBWUnitLbl;
        private Label m_R8StopUnitLbl;
        private Label m_R8StartUnitLbl;
        private Label m_R8RBWUnitLbl;
        private Label m_R7StopUnitLbl;
        private Label m_R7StartUnitLbl;
        private Label m_R7RBWUnitLbl;
        private Label m_R10StopUnitLbl;
        private Label m_R10RBWUnitLbl;
        private Label m_R9StepUnitLbl;
        private Label m_R9MeasTimeUnitLbl;
        private Label m_R6StopUnitLbl;
        private Label m_R6StartUnitLbl;
        private Label m_R6RBWUnitLbl;
        private Label m_R6StepUnitLbl;
        private Label m_R6MeasTimeUnitLbl;
        private Label m_IntPreampLabel2;
        private Label m_StopLabel2;
        private TextBox m_R6StopTxtBox;
        private Label m_AttenLabel2;
        private TextBox m_R6AttenTxtBox;
        private TextBox m_R6StartTxtBox;
        private Label m_StartLabel2;
        private Label m_RBWLabel2;
        private TextBox m_R6RBWTxtBox;
        /// <summary>
        /// One of the RF input combo boxes, which UpdateRFInputVisibility hides outside the SA
        /// product family.
        /// </summary>
        private ParameterComboBox m_R6InputComboBox;
        private TextBox m_R6ScanPointsTxtBox;
        private TextBox m_R6ScanTimeTxtBox;
        private Label m_R6ScanTimeUnitLbl;
        private CheckBox m_R6ScanPointsAutoChkBox;
        private CheckBox m_R6RBWAutoChkBox;
        private TextBox m_R7StopTxtBox;
        private TextBox m_R7StartTxtBox;
        private TextBox m_R7RBWTxtBox;
        private Label m_R7StepUnitLbl;
        private TextBox m_R7ScanPointsTxtBox;
        private TextBox m_R7ScanTimeTxtBox;
        private Label m_R7ScanPointsUnitLbl;
        private Label m_R7ScanTimeUnitLbl;
        private Label m_R7MeasTimeUnitLbl;
        private ParameterComboBox m_R7InputComboBox;
        private CheckBox m_R7ScanTimeAutoChkBox;
        private CheckBox m_R7ScanPointsAutoChkBox;
        private CheckBox m_R7RBWAutoChkBox;
        private TextBox m_R8StopTxtBox;
        private TextBox m_R8StartTxtBox;
        private TextBox m_R8RBWTxtBox;
        private Label m_R8StepUnitLbl;
        private Label m_R8MeasTimeUnitLbl;
        private TextBox m_R8ScanPointsTxtBox;
        private TextBox m_R8ScanTimeTxtBox;
        private Label m_R8ScanTimeUnitLbl;
        private ParameterComboBox m_R8InputComboBox;
        private CheckBox m_R8ScanTimeAutoChkBox;
        private CheckBox m_R8ScanPointsAutoChkBox;
        private CheckBox m_R8RBWAutoChkBox;
        private TextBox m_R9StopTxtBox;
        private TextBox m_R9StartTxtBox;
        private TextBox m_R9RBWTxtBox;
        private TextBox m_R9ScanPointsTxtBox;
        private TextBox m_R9ScanTimeTxtBox;
        private Label m_R9ScanTimeUnitLbl;
        private ParameterComboBox m_R9InputComboBox;
        private CheckBox m_R9ScanTimeAutoChkBox;
        private CheckBox m_R9ScanPointsAutoChkBox;
        private CheckBox m_R9RBWAutoChkBox;
        private TextBox m_R10StopTxtBox;
        private Label m_R10StartUnitLbl;
        private TextBox m_R10ScanPointsTxtBox;
        private TextBox m_R10ScanTimeTxtBox;
        private Label m_R10ScanPointsUnitLbl;
        private Label m_R10ScanTimeUnitLbl;
        private TextBox m_R10StartTxtBox;
        private TextBox m_R10RBWTxtBox;
        private Label m_R10StepUnitLbl;
        private Label m_R10MeasTimeUnitLbl;
        private ParameterComboBox m_R10InputComboBox;
        private CheckBox m_R10ScanTimeAutoChkBox;
        private CheckBox m_R10ScanPointsAutoChkBox;
        private CheckBox m_R10RBWAutoChkBox;

        /// <summary>
        /// One enable check box for each of ranges 6 to 10.
        /// </summary>
        private CheckBox m_Range6ChkBox;
        private CheckBox m_Range7ChkBox;
        private CheckBox m_Range8ChkBox;
        private CheckBox m_Range9ChkBox;
        private CheckBox m_Range10ChkBox;
        private Panel m_R10AutoRulesPanel;
        private TextBox m_R10PPRBWTxtBox;
        private RadioButton m_R10PPRBWRdBtn;
        private RadioButton m_R10LogPRdBtn;
        private TextBox m_R10LogPTxtBox;
        private Panel m_R9AutoRulesPanel;
        private RadioButton m_R9LogPRdBtn;
        private TextBox m_R9PPRBWTxtBox;
        private RadioButton m_R9PPRBWRdBtn;
        private TextBox m_R9LogPTxtBox;
        private Panel m_R8AutoRulesPanel;
        private RadioButton m_R8LogPRdBtn;
        private TextBox m_R8PPRBWTxtBox;
        private RadioButton m_R8PPRBWRdBtn;
        private TextBox m_R8LogPTxtBox;
        /// <summary>
        /// Internal preamp combo boxes for ranges 6 to 10, shown or hidden together by
        /// UpdatePreampVisibility.
        /// </summary>
        private ParameterComboBox m_R6IntpreampComboBox;
        private ParameterComboBox m_R7IntpreampComboBox;
        private ParameterComboBox m_R8IntpreampComboBox;
        private ParameterComboBox m_R9IntpreampComboBox;
        private ParameterComboBox m_R10IntpreampComboBox;
        private CheckBox m_R6StepAutoChkBox;
        private CheckBox m_R7StepAutoChkBox;
        private CheckBox m_R8StepAutoChkBox;
        private CheckBox m_R9StepAutoChkBox;
        private CheckBox m_R10StepAutoChkBox;
        private TextBox m_R6StepTxtBox;
        private TextBox m_R6MeasTimeTxtBox;
        private TextBox m_R7StepTxtBox;
        private TextBox m_R7MeasTimeTxtBox;
        private TextBox m_R8StepTxtBox;
        private TextBox m_R8MeasTimeTxtBox;
        private TextBox m_R9StepTxtBox;
        private TextBox m_R9MeasTimeTxtBox;
        private TextBox m_R10StepTxtBox;
        private TextBox m_R10MeasTimeTxtBox;
        private CheckBox m_R6ScanTimeAutoChkBox;
        private TextBox m_R7AttenTxtBox;
        private TextBox m_R8AttenTxtBox;
        private TextBox m_R9AttenTxtBox;
        private TextBox m_R10AttenTxtBox;
        private RadioButton m_R6PPRBWRdBtn;
        private TextBox m_R6LogPTxtBox;
        private TextBox m_R6PPRBWTxtBox;
        private RadioButton m_R6LogPRdBtn;
        /// <summary>
        /// Auto preamp combo boxes for ranges 6 to 10, also toggled by UpdatePreampVisibility.
        /// </summary>
        private ParameterComboBox m_R10AutoPreampComboBox;
        private ParameterComboBox m_R9AutoPreampComboBox;
        private ParameterComboBox m_R8AutoPreampComboBox;
        private ParameterComboBox m_R7AutoPreampComboBox;
        private ParameterComboBox m_R6AutoPreampComboBox;
        /// <summary>
        /// Autorange combo boxes for ranges 6 to 10. No visibility rule in this class touches them.
        /// </summary>
        private ParameterComboBox m_R10AutorangeComboBox;
        private ParameterComboBox m_R9AutorangeComboBox;
        private ParameterComboBox m_R8AutorangeComboBox;
        private ParameterComboBox m_R7AutorangeComboBox;
        private ParameterComboBox m_R6AutorangeComboBox;
        /// <summary>
        /// This stop flag is declared apart from the other two but is fetched with them in the
        /// constructor under IsRemeasStopped.
        /// </summary>
        private IBooleanParameter m_isRemeasStopped;

    }
}
