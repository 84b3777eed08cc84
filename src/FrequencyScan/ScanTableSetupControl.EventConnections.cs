/*
 * Wires the scan table setup view to its data and its on-screen controls by registering event
 * subscriptions through the EventConnectionManager passed in. A value change on any of the five
 * ranges' parameter objects goes to a handler for that parameter, and then to the shared
 * ReFocusAfterValueChanged handler. Each text box, combo box, check box and radio button reports
 * focus, toggle or keystroke events to its own handler or to the shared IgnoreKeyStrokes handler.
 * The measurement-running flags, the scan type and the step time control each get a value handler.
 * Once everything is connected, the scan type handler is called directly so the view starts in a
 * state that matches the current scan type.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.FrequencyScan
{
    /// <summary>
    /// The ScanTableSetupControl is the result control for configuring the scan ranges 
    /// for a frequency scan.
    /// </summary>
    public partial class ScanTableSetupControl : ResultControl
    {
		/// <summary>
		/// Adds every subscription in a fixed order and then runs the scan type handler. Every
		/// field it reads must already be set, except the m_rangeRFInput array, because indexing a
		/// null array throws a NullReferenceException before Add is reached. Each per-range array
		/// must hold at least five entries, or the loop throws an IndexOutOfRangeException. The
		/// method adds subscriptions without checking for existing ones, so whether a second call
		/// on the same manager doubles them depends on EventConnectionManager. Many controls get
		/// several subscriptions; for example, m_Range1ChkBox is wired for GotFocus, CheckedChanged
		/// and KeyPress.
		/// </summary>
		protected void ConnectEvents(EventConnectionManager eventsManager)
		{
            // The count of five is a literal here, and the R1 to R5 control groups below are also
            // wired one by one. Changing the number of ranges means changing this bound, every
            // per-range array and every hand-written block together. For each index, the loop
            // subscribes 22 parameters, plus the RF input when it exists, with two handlers each.
            // That makes 44 or 46 subscriptions per range, and 220 or 230 across all five.
            for (int index = 0; index < 5; index++)
            {
                // The two-argument Add names no event, so it attaches to whatever event the
                // manager uses by default for this source. The handler names show that this is the
                // parameter's value change.
                eventsManager.Add(m_rangeStart[index], new EventHandler(RangeStartFreq_ValueChanged));
                // The three-argument form names the event explicitly. Every range parameter in
                // this loop is paired the same way: its own handler on the default event, and
                // ReFocusAfterValueChanged on "AfterValueChanged". Because that handler is shared
                // by all parameters of all five ranges, the sender argument is the only thing that
                // tells it which parameter fired.
                eventsManager.Add(m_rangeStart[index], new EventHandler(ReFocusAfterValueChanged), "AfterValueChanged");
                eventsManager.Add(m_rangeStop[index], new EventHandler(RangeStopFreq_ValueChanged));
                eventsManager.Add(m_rangeStop[index], new EventHandler(ReFocusAfterValueChanged), "AfterValueChanged");
                eventsManager.Add(m_rangeRBW[index], new EventHandler(RangeRBW_ValueChanged));
                eventsManager.Add(m_rangeRBW[index], new EventHandler(ReFocusAfterValueChanged), "AfterValueChanged");
                // The step parameter follows the same two-handler pattern. A single index selects
                // the same range in every array, so all the arrays must agree on which slot
                // belongs to which range.
                eventsManager.Add(m_rangeStep[index], new EventHandler(RangeStep_ValueChanged));
                eventsManager.Add(m_rangeStep[index], new EventHandler(ReFocusAfterValueChanged), "AfterValueChanged");
                // The measurement time parameter is wired like the others. Its handler receives
                // the parameter object as sender, not the text box that shows it; the text boxes
                // are wired separately below.
                eventsManager.Add(m_rangeMeasTime[index], new EventHandler(RangeMeasTime_ValueChanged));
                eventsManager.Add(m_rangeMeasTime[index], new EventHandler(ReFocusAfterValueChanged), "AfterValueChanged");
                eventsManager.Add(m_rangeAtten[index], new EventHandler(RangeAtten_ValueChanged));
                eventsManager.Add(m_rangeAtten[index], new EventHandler(ReFocusAfterValueChanged), "AfterValueChanged");
                eventsManager.Add(m_rangeState[index], new EventHandler(RangeState_ValueChanged));
                eventsManager.Add(m_rangeState[index], new EventHandler(ReFocusAfterValueChanged), "AfterValueChanged");
                // The mode parameters (RBW, step, measurement time, scan points and scan time)
                // each have their own handler, separate from the handler for the value they
                // govern. A change of mode and a change of value therefore arrive as separate
                // calls.
                eventsManager.Add(m_rangeRBWMode[index], new EventHandler(RangeRBWMode_ValueChanged));
                eventsManager.Add(m_rangeRBWMode[index], new EventHandler(ReFocusAfterValueChanged), "AfterValueChanged");
                eventsManager.Add(m_rangeStepMode[index], new EventHandler(RangeStepMode_ValueChanged));
                eventsManager.Add(m_rangeStepMode[index], new EventHandler(ReFocusAfterValueChanged), "AfterValueChanged");
                eventsManager.Add(m_rangeMeasTimeMode[index], new EventHandler(RangeMeasTimeMode_ValueChanged));
                eventsManager.Add(m_rangeMeasTimeMode[index], new EventHandler(ReFocusAfterValueChanged), "AfterValueChanged");
                eventsManager.Add(m_rangeIntPreampState[index], new EventHandler(RangeIntPreampState_ValueChanged));
                eventsManager.Add(m_rangeIntPreampState[index], new EventHandler(ReFocusAfterValueChanged), "AfterValueChanged");
                eventsManager.Add(m_rangeIntPreampBand[index], new EventHandler(RangeIntPreampBand_ValueChanged));
                eventsManager.Add(m_rangeIntPreampBand[index], new EventHandler(ReFocusAfterValueChanged), "AfterValueChanged");
                // The auto step rules parameter is per range like the rest. Its two subscriptions
                // are added in the same order as every other parameter.
                eventsManager.Add(m_rangeAutoStepRules[index], new EventHandler(RangeAutoStepRules_ValueChanged));
                eventsManager.Add(m_rangeAutoStepRules[index], new EventHandler(ReFocusAfterValueChanged), "AfterValueChanged");
                eventsManager.Add(m_rangeIntPreamp[index], new EventHandler(RangeIntPreamp_ValueChanged));                    
                eventsManager.Add(m_rangeIntPreamp[index], new EventHandler(ReFocusAfterValueChanged), "AfterValueChanged");
                // The scan points parameter and its mode on the next pair are wired independently.
                // Scan time and scan time mode follow the same pattern just after.
                eventsManager.Add(m_rangeScanPoints[index], new EventHandler(RangeScanPoints_ValueChanged));
                eventsManager.Add(m_rangeScanPoints[index], new EventHandler(ReFocusAfterValueChanged), "AfterValueChanged");
                eventsManager.Add(m_rangeScanPointsMode[index], new EventHandler(RangeScanPointsMode_ValueChanged));
                eventsManager.Add(m_rangeScanPointsMode[index], new EventHandler(ReFocusAfterValueChanged), "AfterValueChanged");
                eventsManager.Add(m_rangeScanTime[index], new EventHandler(RangeScanTime_ValueChanged));
                eventsManager.Add(m_rangeScanTime[index], new EventHandler(ReFocusAfterValueChanged), "AfterValueChanged");
                eventsManager.Add(m_rangeScanTimeMode[index], new EventHandler(RangeScanTimeMode_ValueChanged));
                eventsManager.Add(m_rangeScanTimeMode[index], new EventHandler(ReFocusAfterValueChanged), "AfterValueChanged");
                // The PPRBW and log percent parameters get value handlers here. The radio buttons
                // that select between them on screen get separate CheckedChanged handlers later in
                // this method.
                eventsManager.Add(m_rangePPRBW[index], new EventHandler(RangePPRBW_ValueChanged));
                eventsManager.Add(m_rangePPRBW[index], new EventHandler(ReFocusAfterValueChanged), "AfterValueChanged");
                eventsManager.Add(m_rangeLogPercent[index], new EventHandler(RangeLogPercent_ValueChanged));
                eventsManager.Add(m_rangeLogPercent[index], new EventHandler(ReFocusAfterValueChanged), "AfterValueChanged");
                // The autorange and auto preamp parameters are wired here. Their combo boxes get
                // keystroke and focus subscriptions further down, outside this loop.
                eventsManager.Add(m_rangeAutorange[index], new EventHandler(RangeAutorange_ValueChanged));
                eventsManager.Add(m_rangeAutorange[index], new EventHandler(ReFocusAfterValueChanged), "AfterValueChanged");
                eventsManager.Add(m_rangeAutoPreamp[index], new EventHandler(RangeAutoPreamp_ValueChanged));
                eventsManager.Add(m_rangeAutoPreamp[index], new EventHandler(ReFocusAfterValueChanged), "AfterValueChanged");
                // Only the RF input array is checked for null. When it is null, no range gets RF
                // input subscriptions, and each range ends up with 44 subscriptions instead of 46.
                // The check is made on every pass, but it reads the same field each time, so the
                // outcome is the same for all five ranges.
                if (m_rangeRFInput != null)
                {
                    // Like the other parameters, the RF input gets its own value handler and then
                    // the shared refocus handler.
                    eventsManager.Add(m_rangeRFInput[index], new EventHandler(RangeRFInput_ValueChanged));
					eventsManager.Add(m_rangeRFInput[index], new EventHandler(ReFocusAfterValueChanged), "AfterValueChanged");
                }
            }
			// The three run-state flags all go to one handler, MeasRunning_ValueChanged. It is
			// called when any one of them changes, and only the sender tells which flag moved.
			eventsManager.Add(m_isScanStopped, new EventHandler(MeasRunning_ValueChanged));
			// This is the second of the three flags that share MeasRunning_ValueChanged.
			eventsManager.Add(m_isFMStopped, new EventHandler(MeasRunning_ValueChanged));
			// This is the third flag on the same handler. Adding or removing one here changes
			// which run-state changes reach that handler.
			eventsManager.Add(m_isRemeasStopped, new EventHandler(MeasRunning_ValueChanged));
			// The scan type is subscribed once for the whole table, not per range. The same
			// handler is also called directly at the end of this method.
			eventsManager.Add(m_scanType, new EventHandler(ScanType_ValueChanged));
            // The step time control is a single shared control with one value handler. It sits
            // outside the per-range loop.
            eventsManager.Add(m_stepTimeCtrl, new EventHandler(StepTimeCtrl_ValueChanged));

			// Keeps track of the current control element receiving focus
			eventsManager.Add(m_R1StartTxtBox, new EventHandler(R1StartTxtBox_GotFocus), "GotFocus");
			// Each range's focus block lists twelve controls in the same order: start, stop, RBW,
			// step, scan points, scan time, measurement time, attenuation, PPRBW, log percent,
			// internal preamp and input. Every control has its own named handler rather than a
			// shared one.
			eventsManager.Add(m_R1StopTxtBox, new EventHandler(R1StopTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R1RBWTxtBox, new EventHandler(R1RBWTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R1StepTxtBox, new EventHandler(R1StepTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R1ScanPointsTxtBox, new EventHandler(R1ScanPointsTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R1ScanTimeTxtBox, new EventHandler(R1ScanTimeTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R1MeasTimeTxtBox, new EventHandler(R1MeasTimeTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R1AttenTxtBox, new EventHandler(R1AttenTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R1PPRBWTxtBox, new EventHandler(R1PPRBWTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R1LogPTxtBox, new EventHandler(R1LogPTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R1IntpreampComboBox, new EventHandler(R1IntpreampComboBox_GotFocus), "GotFocus");
			// The input combo box gets a focus subscription unconditionally, even when
			// m_rangeRFInput is null and no RF input value handlers were added in the loop.
			eventsManager.Add(m_R1InputComboBox, new EventHandler(R1InputComboBox_GotFocus), "GotFocus");
			// The range 2 focus block repeats the same twelve controls in the same order as range
			// 1. Matching the order across blocks makes a missing or misnamed entry easier to
			// spot.
			eventsManager.Add(m_R2StartTxtBox, new EventHandler(R2StartTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R2StopTxtBox, new EventHandler(R2StopTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R2RBWTxtBox, new EventHandler(R2RBWTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R2StepTxtBox, new EventHandler(R2StepTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R2ScanPointsTxtBox, new EventHandler(R2ScanPointsTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R2ScanTimeTxtBox, new EventHandler(R2ScanTimeTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R2MeasTimeTxtBox, new EventHandler(R2MeasTimeTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R2AttenTxtBox, new EventHandler(R2AttenTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R2PPRBWTxtBox, new EventHandler(R2PPRBWTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R2LogPTxtBox, new EventHandler(R2LogPTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R2IntpreampComboBox, new EventHandler(R2IntpreampComboBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R2InputComboBox, new EventHandler(R2InputComboBox_GotFocus), "GotFocus");
			// This is the range 3 block, with the same twelve controls and handler naming pattern.
			// Five blocks of twelve give sixty focus subscriptions for text and combo boxes.
			eventsManager.Add(m_R3StartTxtBox, new EventHandler(R3StartTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R3StopTxtBox, new EventHandler(R3StopTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R3RBWTxtBox, new EventHandler(R3RBWTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R3StepTxtBox, new EventHandler(R3StepTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R3ScanPointsTxtBox, new EventHandler(R3ScanPointsTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R3ScanTimeTxtBox, new EventHandler(R3ScanTimeTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R3MeasTimeTxtBox, new EventHandler(R3MeasTimeTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R3AttenTxtBox, new EventHandler(R3AttenTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R3PPRBWTxtBox, new EventHandler(R3PPRBWTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R3LogPTxtBox, new EventHandler(R3LogPTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R3IntpreampComboBox, new EventHandler(R3IntpreampComboBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R3InputComboBox, new EventHandler(R3InputComboBox_GotFocus), "GotFocus");
			// This is the range 4 focus block, laid out the same way as the others.
			eventsManager.Add(m_R4StartTxtBox, new EventHandler(R4StartTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R4StopTxtBox, new EventHandler(R4StopTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R4RBWTxtBox, new EventHandler(R4RBWTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R4StepTxtBox, new EventHandler(R4StepTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R4ScanPointsTxtBox, new EventHandler(R4ScanPointsTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R4ScanTimeTxtBox, new EventHandler(R4ScanTimeTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R4MeasTimeTxtBox, new EventHandler(R4MeasTimeTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R4AttenTxtBox, new EventHandler(R4AttenTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R4PPRBWTxtBox, new EventHandler(R4PPRBWTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R4LogPTxtBox, new EventHandler(R4LogPTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R4IntpreampComboBox, new EventHandler(R4IntpreampComboBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R4InputComboBox, new EventHandler(R4InputComboBox_GotFocus), "GotFocus");
			// This is the range 5 focus block, and the last of the per-range text and combo box
			// focus subscriptions.
			eventsManager.Add(m_R5StartTxtBox, new EventHandler(R5StartTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R5StopTxtBox, new EventHandler(R5StopTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R5RBWTxtBox, new EventHandler(R5RBWTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R5StepTxtBox, new EventHandler(R5StepTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R5ScanPointsTxtBox, new EventHandler(R5ScanPointsTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R5ScanTimeTxtBox, new EventHandler(R5ScanTimeTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R5MeasTimeTxtBox, new EventHandler(R5MeasTimeTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R5AttenTxtBox, new EventHandler(R5AttenTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R5PPRBWTxtBox, new EventHandler(R5PPRBWTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R5LogPTxtBox, new EventHandler(R5LogPTxtBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R5IntpreampComboBox, new EventHandler(R5IntpreampComboBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R5InputComboBox, new EventHandler(R5InputComboBox_GotFocus), "GotFocus");
			// The check-box focus subscriptions are grouped by range. Each range has six: the
			// range enable box and the auto boxes for RBW, step, measurement time, scan points and
			// scan time, for thirty in all.
			eventsManager.Add(m_Range1ChkBox, new EventHandler(Range1ChkBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R1RBWAutoChkBox, new EventHandler(R1RBWAutoChkBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R1StepAutoChkBox, new EventHandler(R1StepAutoChkBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R1MeasTimeAutoChkBox, new EventHandler(R1MeasTimeAutoChkBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R1ScanPointsAutoChkBox, new EventHandler(R1ScanPointsAutoChkBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R1ScanTimeAutoChkBox, new EventHandler(R1ScanTimeAutoChkBox_GotFocus), "GotFocus");
			// Range 2's six check boxes follow the same order as range 1's.
			eventsManager.Add(m_Range2ChkBox, new EventHandler(Range2ChkBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R2RBWAutoChkBox, new EventHandler(R2RBWAutoChkBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R2StepAutoChkBox, new EventHandler(R2StepAutoChkBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R2MeasTimeAutoChkBox, new EventHandler(R2MeasTimeAutoChkBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R2ScanPointsAutoChkBox, new EventHandler(R2ScanPointsAutoChkBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R2ScanTimeAutoChkBox, new EventHandler(R2ScanTimeAutoChkBox_GotFocus), "GotFocus");
			eventsManager.Add(m_Range3ChkBox, new EventHandler(Range3ChkBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R3RBWAutoChkBox, new EventHandler(R3RBWAutoChkBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R3StepAutoChkBox, new EventHandler(R3StepAutoChkBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R3MeasTimeAutoChkBox, new EventHandler(R3MeasTimeAutoChkBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R3ScanPointsAutoChkBox, new EventHandler(R3ScanPointsAutoChkBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R3ScanTimeAutoChkBox, new EventHandler(R3ScanTimeAutoChkBox_GotFocus), "GotFocus");
			// Range 4's check-box focus entries keep the same six-box order.
			eventsManager.Add(m_Range4ChkBox, new EventHandler(Range4ChkBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R4RBWAutoChkBox, new EventHandler(R4RBWAutoChkBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R4StepAutoChkBox, new EventHandler(R4StepAutoChkBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R4MeasTimeAutoChkBox, new EventHandler(R4MeasTimeAutoChkBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R4ScanPointsAutoChkBox, new EventHandler(R4ScanPointsAutoChkBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R4ScanTimeAutoChkBox, new EventHandler(R4ScanTimeAutoChkBox_GotFocus), "GotFocus");
			eventsManager.Add(m_Range5ChkBox, new EventHandler(Range5ChkBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R5RBWAutoChkBox, new EventHandler(R5RBWAutoChkBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R5StepAutoChkBox, new EventHandler(R5StepAutoChkBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R5MeasTimeAutoChkBox, new EventHandler(R5MeasTimeAutoChkBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R5ScanPointsAutoChkBox, new EventHandler(R5ScanPointsAutoChkBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R5ScanTimeAutoChkBox, new EventHandler(R5ScanTimeAutoChkBox_GotFocus), "GotFocus");	
		
			// Keep track of current checkbox element state
			eventsManager.Add(m_Range1ChkBox, new EventHandler(Range1ChkBox_CheckedChanged), "CheckedChanged");
			// Unlike the focus lists, these toggle subscriptions are grouped by kind across
			// ranges: first the five range enable boxes, then five of each auto box type. In
			// WinForms, CheckedChanged fires when a box is unchecked as well as when it is
			// checked, so each handler runs in both directions and must read the box's current
			// state.
			eventsManager.Add(m_Range2ChkBox, new EventHandler(Range2ChkBox_CheckedChanged), "CheckedChanged");
			eventsManager.Add(m_Range3ChkBox, new EventHandler(Range3ChkBox_CheckedChanged), "CheckedChanged");
			eventsManager.Add(m_Range4ChkBox, new EventHandler(Range4ChkBox_CheckedChanged), "CheckedChanged");
			eventsManager.Add(m_Range5ChkBox, new EventHandler(Range5ChkBox_CheckedChanged), "CheckedChanged");
			// These are the RBW auto boxes for ranges 1 to 5, each with its own handler.
			eventsManager.Add(m_R1RBWAutoChkBox, new EventHandler(R1RBWAutoChkBox_CheckedChanged), "CheckedChanged");
			eventsManager.Add(m_R2RBWAutoChkBox, new EventHandler(R2RBWAutoChkBox_CheckedChanged), "CheckedChanged");
			eventsManager.Add(m_R3RBWAutoChkBox, new EventHandler(R3RBWAutoChkBox_CheckedChanged), "CheckedChanged");
			eventsManager.Add(m_R4RBWAutoChkBox, new EventHandler(R4RBWAutoChkBox_CheckedChanged), "CheckedChanged");
			eventsManager.Add(m_R5RBWAutoChkBox, new EventHandler(R5RBWAutoChkBox_CheckedChanged), "CheckedChanged");
			// These are the step auto boxes for ranges 1 to 5.
			eventsManager.Add(m_R1StepAutoChkBox, new EventHandler(R1StepAutoChkBox_CheckedChanged), "CheckedChanged");
			eventsManager.Add(m_R2StepAutoChkBox, new EventHandler(R2StepAutoChkBox_CheckedChanged), "CheckedChanged");
			eventsManager.Add(m_R3StepAutoChkBox, new EventHandler(R3StepAutoChkBox_CheckedChanged), "CheckedChanged");
			eventsManager.Add(m_R4StepAutoChkBox, new EventHandler(R4StepAutoChkBox_CheckedChanged), "CheckedChanged");
			eventsManager.Add(m_R5StepAutoChkBox, new EventHandler(R5StepAutoChkBox_CheckedChanged), "CheckedChanged");
			// These are the measurement time auto boxes for ranges 1 to 5.
			eventsManager.Add(m_R1MeasTimeAutoChkBox, new EventHandler(R1MeasTimeAutoChkBox_CheckedChanged), "CheckedChanged");
			eventsManager.Add(m_R2MeasTimeAutoChkBox, new EventHandler(R2MeasTimeAutoChkBox_CheckedChanged), "CheckedChanged");
			eventsManager.Add(m_R3MeasTimeAutoChkBox, new EventHandler(R3MeasTimeAutoChkBox_CheckedChanged), "CheckedChanged");
			eventsManager.Add(m_R4MeasTimeAutoChkBox, new EventHandler(R4MeasTimeAutoChkBox_CheckedChanged), "CheckedChanged");
			eventsManager.Add(m_R5MeasTimeAutoChkBox, new EventHandler(R5MeasTimeAutoChkBox_CheckedChanged), "CheckedChanged");
			// These are the scan points auto boxes for ranges 1 to 5.
			eventsManager.Add(m_R1ScanPointsAutoChkBox, new EventHandler(R1ScanPointsAutoChkBox_CheckedChanged), "CheckedChanged");
			eventsManager.Add(m_R2ScanPointsAutoChkBox, new EventHandler(R2ScanPointsAutoChkBox_CheckedChanged), "CheckedChanged");
			eventsManager.Add(m_R3ScanPointsAutoChkBox, new EventHandler(R3ScanPointsAutoChkBox_CheckedChanged), "CheckedChanged");
			eventsManager.Add(m_R4ScanPointsAutoChkBox, new EventHandler(R4ScanPointsAutoChkBox_CheckedChanged), "CheckedChanged");
			eventsManager.Add(m_R5ScanPointsAutoChkBox, new EventHandler(R5ScanPointsAutoChkBox_CheckedChanged), "CheckedChanged");
			// These are the scan time auto boxes for ranges 1 to 5, which completes the thirty
			// CheckedChanged subscriptions for check boxes.
			eventsManager.Add(m_R1ScanTimeAutoChkBox, new EventHandler(R1ScanTimeAutoChkBox_CheckedChanged), "CheckedChanged");
			eventsManager.Add(m_R2ScanTimeAutoChkBox, new EventHandler(R2ScanTimeAutoChkBox_CheckedChanged), "CheckedChanged");
			eventsManager.Add(m_R3ScanTimeAutoChkBox, new EventHandler(R3ScanTimeAutoChkBox_CheckedChanged), "CheckedChanged");
			eventsManager.Add(m_R4ScanTimeAutoChkBox, new EventHandler(R4ScanTimeAutoChkBox_CheckedChanged), "CheckedChanged");
			eventsManager.Add(m_R5ScanTimeAutoChkBox, new EventHandler(R5ScanTimeAutoChkBox_CheckedChanged), "CheckedChanged");


			// The autorange combo boxes are not in the focus lists above, so their KeyPress and
			// GotFocus subscriptions are added here. Keystrokes go to the shared IgnoreKeyStrokes
			// handler, whose effect is then identical for all five.
			eventsManager.Add(m_R1AutorangeComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R2AutorangeComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R3AutorangeComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R4AutorangeComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R5AutorangeComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");

			// Each autorange combo box has its own focus handler, following the per-control naming
			// used for the other focus subscriptions.
			eventsManager.Add(m_R1AutorangeComboBox,new EventHandler(R1AutorangeComboBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R2AutorangeComboBox, new EventHandler(R2AutorangeComboBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R3AutorangeComboBox, new EventHandler(R3AutorangeComboBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R4AutorangeComboBox, new EventHandler(R4AutorangeComboBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R5AutorangeComboBox, new EventHandler(R5AutorangeComboBox_GotFocus), "GotFocus");

			// The auto preamp combo boxes are treated the same way as the autorange ones: shared
			// keystroke handler first, then individual focus handlers.
			eventsManager.Add(m_R1AutoPreampComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R2AutoPreampComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R3AutoPreampComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R4AutoPreampComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R5AutoPreampComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");

			// These are the per-range focus handlers for the auto preamp combo boxes.
			eventsManager.Add(m_R1AutoPreampComboBox, new EventHandler(R1AutoPreampComboBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R2AutoPreampComboBox, new EventHandler(R2AutoPreampComboBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R3AutoPreampComboBox, new EventHandler(R3AutoPreampComboBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R4AutoPreampComboBox,new EventHandler(R4AutoPreampComboBox_GotFocus), "GotFocus");
			eventsManager.Add(m_R5AutoPreampComboBox, new EventHandler(R5AutoPreampComboBox_GotFocus), "GotFocus");

			// The PPRBW radio buttons report toggles per range. CheckedChanged fires on both check
			// and uncheck, so a handler may run when its button is being cleared as well as when
			// it is being selected.
			eventsManager.Add(m_R1PPRBWRdBtn, new EventHandler(R1PPRBWRdBtn_CheckedChanged), "CheckedChanged");
			eventsManager.Add(m_R2PPRBWRdBtn, new EventHandler(R2PPRBWRdBtn_CheckedChanged), "CheckedChanged");
			eventsManager.Add(m_R3PPRBWRdBtn, new EventHandler(R3PPRBWRdBtn_CheckedChanged), "CheckedChanged");
			eventsManager.Add(m_R4PPRBWRdBtn, new EventHandler(R4PPRBWRdBtn_CheckedChanged), "CheckedChanged");
			eventsManager.Add(m_R5PPRBWRdBtn, new EventHandler(R5PPRBWRdBtn_CheckedChanged), "CheckedChanged");

			// These are the focus subscriptions for the PPRBW radio buttons. The radio buttons get
			// no IgnoreKeyStrokes subscription in this method.
			eventsManager.Add(m_R1PPRBWRdBtn, new EventHandler(R1PPRBWRdBtn_GotFocus), "GotFocus");
			eventsManager.Add(m_R2PPRBWRdBtn, new EventHandler(R2PPRBWRdBtn_GotFocus), "GotFocus");
			eventsManager.Add(m_R3PPRBWRdBtn, new EventHandler(R3PPRBWRdBtn_GotFocus), "GotFocus");
			eventsManager.Add(m_R4PPRBWRdBtn, new EventHandler(R4PPRBWRdBtn_GotFocus), "GotFocus");
			eventsManager.Add(m_R5PPRBWRdBtn, new EventHandler(R5PPRBWRdBtn_GotFocus), "GotFocus");

			// The log percent radio buttons mirror the PPRBW ones: one CheckedChanged handler per
			// range.
			eventsManager.Add(m_R1LogPRdBtn, new EventHandler(R1LogPRdBtn_CheckedChanged), "CheckedChanged");
            eventsManager.Add(m_R2LogPRdBtn, new EventHandler(R2LogPRdBtn_CheckedChanged), "CheckedChanged");
            eventsManager.Add(m_R3LogPRdBtn, new EventHandler(R3LogPRdBtn_CheckedChanged), "CheckedChanged");
            eventsManager.Add(m_R4LogPRdBtn, new EventHandler(R4LogPRdBtn_CheckedChanged), "CheckedChanged");
            eventsManager.Add(m_R5LogPRdBtn, new EventHandler(R5LogPRdBtn_CheckedChanged), "CheckedChanged");

            // These are the focus handlers for the log percent radio buttons, which complete the
            // per-control focus tracking.
            eventsManager.Add(m_R1LogPRdBtn, new EventHandler(R1LogPRdBtn_GotFocus), "GotFocus");
			eventsManager.Add(m_R2LogPRdBtn, new EventHandler(R2LogPRdBtn_GotFocus), "GotFocus");
			eventsManager.Add(m_R3LogPRdBtn, new EventHandler(R3LogPRdBtn_GotFocus), "GotFocus");
			eventsManager.Add(m_R4LogPRdBtn, new EventHandler(R4LogPRdBtn_GotFocus), "GotFocus");
			eventsManager.Add(m_R5LogPRdBtn, new EventHandler(R5LogPRdBtn_GotFocus), "GotFocus");

			// The keystroke block lists seventeen controls per range: the enable box, start, stop,
			// then each auto box followed by its text box, then PPRBW, log percent, attenuation
			// and internal preamp. All seventeen share IgnoreKeyStrokes. The input combo boxes and
			// radio buttons get no KeyPress subscription here.
			eventsManager.Add(m_Range1ChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R1StartTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R1StopTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R1RBWAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R1RBWTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R1MeasTimeAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R1MeasTimeTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R1StepAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R1StepTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R1ScanPointsAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R1ScanPointsTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R1ScanTimeAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R1ScanTimeTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R1PPRBWTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R1LogPTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R1AttenTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R1IntpreampComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			// The range 2 keystroke block repeats range 1's seventeen controls in the same order.
			eventsManager.Add(m_Range2ChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R2StartTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R2StopTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R2RBWAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R2RBWTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R2MeasTimeAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R2MeasTimeTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R2StepAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R2StepTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R2ScanPointsAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R2ScanPointsTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R2ScanTimeAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R2ScanTimeTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R2PPRBWTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R2LogPTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R2AttenTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R2IntpreampComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			// This is the range 3 keystroke block, with the same seventeen controls.
			eventsManager.Add(m_Range3ChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R3StartTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R3StopTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R3RBWAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R3RBWTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R3MeasTimeAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R3MeasTimeTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R3StepAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R3StepTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R3ScanPointsAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R3ScanPointsTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R3ScanTimeAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R3ScanTimeTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R3PPRBWTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R3LogPTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R3AttenTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R3IntpreampComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			// This is the range 4 keystroke block, with the same seventeen controls.
			eventsManager.Add(m_Range4ChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R4StartTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R4StopTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R4RBWAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R4RBWTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R4MeasTimeAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R4MeasTimeTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R4StepAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R4StepTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R4ScanPointsAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R4ScanPointsTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R4ScanTimeAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R4ScanTimeTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R4PPRBWTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R4LogPTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R4AttenTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R4IntpreampComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			// This is the range 5 keystroke block. Five blocks of seventeen give eighty-five
			// IgnoreKeyStrokes subscriptions, plus ten more for the autorange and auto preamp
			// combo boxes.
			eventsManager.Add(m_Range5ChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R5StartTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R5StopTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R5RBWAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R5RBWTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R5MeasTimeAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R5MeasTimeTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R5StepAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R5StepTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R5ScanPointsAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R5ScanPointsTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R5ScanTimeAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R5ScanTimeTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R5PPRBWTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R5LogPTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R5AttenTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R5IntpreampComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");

			// The panel container's "PanelInfoCreated" event uses its own delegate type rather
			// than EventHandler, and parentView must be set before this line runs. The direct call
			// to ScanType_ValueChanged that follows passes this as sender and null as the event
			// arguments, so that handler must tolerate a null argument. Because the call comes
			// after all the wiring, any control or parameter changes it makes reach the handlers
			// connected above.
			eventsManager.Add(parentView.PanelBase, new SoftPanelContainer.CreatePanelInfoEventHandler(PanelFocusChanged), "PanelInfoCreated");

			//set the intial state correctly
			ScanType_ValueChanged(this, null);
		}
	}
}
