/*
 * Keeps the text boxes and unit labels of range rows R6 to R10 in the scan table setup in step
 * with their parameter objects. Each handler serves one column and looks up the sender's position
 * in that column's collection. For positions 5 to 9 it rewrites the matching row from the
 * parameter's current Value. When the parent view's active function has that same parameter
 * selected, it also stores the row's box in the shared currentControl field and focuses it. All of
 * the work runs in a delegate passed to ControlsHelper.SafeBeginInvoke, so nothing on the form
 * changes directly inside the event.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.Measurements;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Utils;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public partial class ScanTableSetupControl2 : ResultControl
    {

        /// <summary>
        /// Handles a value change on a range start parameter. The position from
        /// m_rangeStart.FindIndex(sender) picks the row: position 5 maps to the R6 controls, 6 to
        /// R7, and so on up to 9 for R10, so the row number is always the position plus one.
        /// Positions below 5 have no case in this handler, so it leaves those rows alone.
        /// </summary>
        private void RangeStartFreq_ValueChanged(object sender, EventArgs e)
        {
            // The update is wrapped in a delegate for ControlsHelper.SafeBeginInvoke on this
            // control. The parameter's Value is read when the delegate runs, not when the event
            // fired, so if the value changes again in between, the box shows the later value.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // The sender is matched against the entries of m_rangeStart. A case applies only
                // when the sender is one of that collection's entries at positions 5 to 9.
                switch (this.m_rangeStart.FindIndex(sender))
                {
                    case 5:
                        // The row takes focus only when the active function's SelectedObject is
                        // this exact parameter, compared with ==. currentControl is assigned
                        // before Focus() so it names the box that should hold focus. The text
                        // refresh after the if block runs whether or not the parameter is
                        // selected.
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeStart[5])
                        {
                            currentControl = this.m_R6StartTxtBox;
                            // Focus() returns false when the box cannot take focus, for example
                            // while it is hidden or disabled. The result is ignored, so
                            // currentControl still points at this box.
                            this.m_R6StartTxtBox.Focus();
                        }
                        // The number and the unit come from two separate formatter calls on the
                        // same Value, so the box and the label agree. Start frequencies pass 9 as
                        // the second argument and false as the third, the same as the stop
                        // handler, while the step handler passes 3.
                        this.m_R6StartTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(this.m_rangeStart[5].Value, 9, false);
                        // The unit label is rewritten on every change, because a new value can
                        // need a different unit from the one the label showed before.
                        this.m_R6StartUnitLbl.Text = NumericStringFormatter.FreqUnitString(this.m_rangeStart[5].Value);
                        break;
                    // Positions 6 to 9 repeat the pattern of position 5 with the R7 to R10
                    // controls. Adding a row means adding a case with its own box and label to
                    // every column handler in this file.
                    case 6:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeStart[6])
                        {
                            currentControl = this.m_R7StartTxtBox;
                            this.m_R7StartTxtBox.Focus();
                        }
                        this.m_R7StartTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(this.m_rangeStart[6].Value, 9, false);
                        this.m_R7StartUnitLbl.Text = NumericStringFormatter.FreqUnitString(this.m_rangeStart[6].Value);
                        break;
                    case 7:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeStart[7])
                        {
                            currentControl = this.m_R8StartTxtBox;
                            this.m_R8StartTxtBox.Focus();
                        }
                        this.m_R8StartTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(this.m_rangeStart[7].Value, 9, false);
                        this.m_R8StartUnitLbl.Text = NumericStringFormatter.FreqUnitString(this.m_rangeStart[7].Value);
                        break;
                    case 8:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeStart[8])
                        {
                            currentControl = this.m_R9StartTxtBox;
                            this.m_R9StartTxtBox.Focus();
                        }
                        this.m_R9StartTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(this.m_rangeStart[8].Value, 9, false);
                        this.m_R9StartUnitLbl.Text = NumericStringFormatter.FreqUnitString(this.m_rangeStart[8].Value);
                        break;
                    case 9:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeStart[9])
                        {
                            currentControl = this.m_R10StartTxtBox;
                            this.m_R10StartTxtBox.Focus();
                        }
                        this.m_R10StartTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(this.m_rangeStart[9].Value, 9, false);
                        this.m_R10StartUnitLbl.Text = NumericStringFormatter.FreqUnitString(this.m_rangeStart[9].Value);
                        break;
                    // Any index outside 5 to 9 lands here and the form is left unchanged.
                    default:
                        break;
                }
            });
        }
        /// <summary>
        /// Mirrors the start handler for stop frequencies. Positions 5 to 9 of m_rangeStop drive
        /// the R6 to R10 stop boxes and unit labels. The formatter arguments are identical to those
        /// used for start, so a start and a stop with equal Value show identical text and unit.
        /// </summary>
        private void RangeStopFreq_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                switch (this.m_rangeStop.FindIndex(sender))
                {
                    case 5:
                        // Focus moves only when the selected object is this stop parameter, so a
                        // change made from elsewhere, such as a remote command, refreshes the text
                        // without taking focus away from the box the user is in.
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeStop[5])
                        {
                            currentControl = this.m_R6StopTxtBox;
                            this.m_R6StopTxtBox.Focus();
                        }
                        // The same 9 and false arguments as the start column keep start and stop
                        // text at matching resolution within a row.
                        this.m_R6StopTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(this.m_rangeStop[5].Value, 9, false);
                        this.m_R6StopUnitLbl.Text = NumericStringFormatter.FreqUnitString(this.m_rangeStop[5].Value);
                        break;
                    case 6:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeStop[6])
                        {
                            currentControl = this.m_R7StopTxtBox;
                            this.m_R7StopTxtBox.Focus();
                        }
                        this.m_R7StopTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(this.m_rangeStop[6].Value, 9, false);
                        this.m_R7StopUnitLbl.Text = NumericStringFormatter.FreqUnitString(this.m_rangeStop[6].Value);
                        break;
                    case 7:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeStop[7])
                        {
                            currentControl = this.m_R8StopTxtBox;
                            this.m_R8StopTxtBox.Focus();
                        }
                        this.m_R8StopTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(this.m_rangeStop[7].Value, 9, false);
                        this.m_R8StopUnitLbl.Text = NumericStringFormatter.FreqUnitString(this.m_rangeStop[7].Value);
                        break;
                    case 8:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeStop[8])
                        {
                            currentControl = this.m_R9StopTxtBox;
                            this.m_R9StopTxtBox.Focus();
                        }
                        this.m_R9StopTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(this.m_rangeStop[8].Value, 9, false);
                        this.m_R9StopUnitLbl.Text = NumericStringFormatter.FreqUnitString(this.m_rangeStop[8].Value);
                        break;
                    // Position 9 is the last row this handler handles. A stop parameter at
                    // position 10 or beyond falls to default and is not shown.
                    case 9:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeStop[9])
                        {
                            currentControl = this.m_R10StopTxtBox;
                            this.m_R10StopTxtBox.Focus();
                        }
                        this.m_R10StopTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(this.m_rangeStop[9].Value, 9, false);
                        this.m_R10StopUnitLbl.Text = NumericStringFormatter.FreqUnitString(this.m_rangeStop[9].Value);
                        break;
                    default:
                        break;
                }
            });
        }
        /// <summary>
        /// Refreshes the RBW rows R6 to R10. Unlike the frequency columns, it formats through the
        /// parameter itself: the entry is cast to INumericParameter and FormatValue is called with
        /// the pattern "{0:A2}Hz". The result is then split on spaces, part 0 going to the box and
        /// part 1 to the unit label.
        /// </summary>
        private void RangeRBW_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                switch (this.m_rangeRBW.FindIndex(sender))
                {
                    case 5:
                        // As in the other columns, the box is focused only when this RBW parameter
                        // is the active function's selected object.
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeRBW[5])
                        {
                            currentControl = this.m_R6RBWTxtBox;
                            this.m_R6RBWTxtBox.Focus();
                        }
                        // The cast throws InvalidCastException if the entry does not implement
                        // INumericParameter. Split(' ') gives only one part when the formatted
                        // text has no space, and then index 1 on the next line throws
                        // IndexOutOfRangeException inside the delegate.
                        this.m_R6RBWTxtBox.Text = ((INumericParameter)this.m_rangeRBW[5]).FormatValue("{0:A2}Hz").Split(' ')[0];
                        // FormatValue runs a second time here rather than reusing the first
                        // result. Part 1 is the text between the first and second spaces, so any
                        // text after a second space never reaches the label.
                        this.m_R6RBWUnitLbl.Text = ((INumericParameter)this.m_rangeRBW[5]).FormatValue("{0:A2}Hz").Split(' ')[1];
                        break;
                    case 6:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeRBW[6])
                        {
                            currentControl = this.m_R7RBWTxtBox;
                            this.m_R7RBWTxtBox.Focus();
                        }
                        this.m_R7RBWTxtBox.Text = ((INumericParameter)this.m_rangeRBW[6]).FormatValue("{0:A2}Hz").Split(' ')[0];
                        this.m_R7RBWUnitLbl.Text = ((INumericParameter)this.m_rangeRBW[6]).FormatValue("{0:A2}Hz").Split(' ')[1];
                        break;
                    case 7:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeRBW[7])
                        {
                            currentControl = this.m_R8RBWTxtBox;
                            this.m_R8RBWTxtBox.Focus();
                        }
                        this.m_R8RBWTxtBox.Text = ((INumericParameter)this.m_rangeRBW[7]).FormatValue("{0:A2}Hz").Split(' ')[0];
                        this.m_R8RBWUnitLbl.Text = ((INumericParameter)this.m_rangeRBW[7]).FormatValue("{0:A2}Hz").Split(' ')[1];
                        break;
                    case 8:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeRBW[8])
                        {
                            currentControl = this.m_R9RBWTxtBox;
                            this.m_R9RBWTxtBox.Focus();
                        }
                        // The R9 row follows the same two-call split as the rows above. Both the
                        // box and the label depend on the formatted text keeping its number,
                        // space, unit shape.
                        this.m_R9RBWTxtBox.Text = ((INumericParameter)this.m_rangeRBW[8]).FormatValue("{0:A2}Hz").Split(' ')[0];
                        this.m_R9RBWUnitLbl.Text = ((INumericParameter)this.m_rangeRBW[8]).FormatValue("{0:A2}Hz").Split(' ')[1];                        
                        break;
                    case 9:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeRBW[9])
                        {
                            currentControl = this.m_R10RBWTxtBox;
                            this.m_R10RBWTxtBox.Focus();
                        }
                        this.m_R10RBWTxtBox.Text = ((INumericParameter)this.m_rangeRBW[9]).FormatValue("{0:A2}Hz").Split(' ')[0];
                        this.m_R10RBWUnitLbl.Text = ((INumericParameter)this.m_rangeRBW[9]).FormatValue("{0:A2}Hz").Split(' ')[1];
                        break;
                    default:
                        break;
                }
            });
        }
        /// <summary>
        /// Refreshes the step rows R6 to R10 from m_rangeStep in the same way as the start and stop
        /// frequencies. The one difference is that the frequency string is built with 3 instead of
        /// 9 as the second argument, while the unit label uses the same FreqUnitString call.
        /// </summary>
        private void RangeStep_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                switch (this.m_rangeStep.FindIndex(sender))
                {
                    case 5:
                        // The focus rule matches the other handlers: the step box is focused only
                        // when this step parameter is the selected object of the active function.
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeStep[5])
                        {
                            currentControl = this.m_R6StepTxtBox;
                            this.m_R6StepTxtBox.Focus();
                        }
                        // The second argument is 3 here but 9 for start and stop. A step and a
                        // start with the same Value can therefore show different text in their
                        // boxes, while their unit labels match.
                        this.m_R6StepTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(this.m_rangeStep[5].Value, 3, false);
                        this.m_R6StepUnitLbl.Text = NumericStringFormatter.FreqUnitString(this.m_rangeStep[5].Value);
                        break;
                    case 6:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeStep[6])
                        {
                            currentControl = this.m_R7StepTxtBox;
                            this.m_R7StepTxtBox.Focus();
                        }
                        this.m_R7StepTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(this.m_rangeStep[6].Value, 3, false);
                        this.m_R7StepUnitLbl.Text = NumericStringFormatter.FreqUnitString(this.m_rangeStep[6].Value);
                        break;
                    case 7:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeStep[7])
                        {
                            currentControl = this.m_R8StepTxtBox;
                            this.m_R8StepTxtBox.Focus();
                        }
                        this.m_R8StepTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(this.m_rangeStep[7].Value, 3, false);
                        this.m_R8StepUnitLbl.Text = NumericStringFormatter.FreqUnitString(this.m_rangeStep[7].Value);
                        break;
                    case 8:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeStep[8])
                        {
                            currentControl = this.m_R9StepTxtBox;
                            this.m_R9StepTxtBox.Focus();
                        }
                        this.m_R9StepTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(this.m_rangeStep[8].Value, 3, false);
                        this.m_R9StepUnitLbl.Text = NumericStringFormatter.FreqUnitString(this.m_rangeStep[8].Value);
                        break;
                    case 9:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeStep[9])
                        {
                            currentControl = this.m_R10StepTxtBox;
                            this.m_R10StepTxtBox.Focus();
                        }
                        this.m_R10StepTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(this.m_rangeStep[9].Value, 3, false);
                        this.m_R10StepUnitLbl.Text = NumericStringFormatter.FreqUnitString(this.m_rangeStep[9].Value);
                        break;
                    default:
                        break;
                }
            });
        }
        /// <summary>
        /// Scan points are shown with Value.ToString() rather than a frequency or time formatter.
        /// The unit label beside each box is set to the empty string, so any text the label held
        /// before is cleared on every change.
        /// </summary>
        private void RangeScanPoints_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                switch (this.m_rangeScanPoints.FindIndex(sender))
                {
                    case 5:
                        // The box takes focus only when this scan point parameter is the active
                        // function's selected object. Otherwise only its text changes.
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeScanPoints[5])
                        {
                            currentControl = this.m_R6ScanPointsTxtBox;
                            this.m_R6ScanPointsTxtBox.Focus();
                        }
                        // ToString() with no arguments uses the default formatting of Value's
                        // type, so the box shows whatever text that formatting produces.
                        this.m_R6ScanPointsTxtBox.Text = this.m_rangeScanPoints[5].Value.ToString();
                        // This label is emptied, not left as it was, so text from an earlier value
                        // cannot linger beside the count.
                        this.m_R6ScanPointsUnitLbl.Text = "";
                        break;
                    case 6:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeScanPoints[6])
                        {
                            currentControl = this.m_R7ScanPointsTxtBox;
                            this.m_R7ScanPointsTxtBox.Focus();
                        }
                        this.m_R7ScanPointsTxtBox.Text = this.m_rangeScanPoints[6].Value.ToString();
                        this.m_R7ScanPointsUnitLbl.Text = "";
                        break;
                    case 7:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeScanPoints[7])
                        {
                            currentControl = this.m_R8ScanPointsTxtBox;
                            this.m_R8ScanPointsTxtBox.Focus();
                        }
                        this.m_R8ScanPointsTxtBox.Text = this.m_rangeScanPoints[7].Value.ToString();
                        this.m_R8ScanPointsUnitLbl.Text = "";
                        break;
                    case 8:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeScanPoints[8])
                        {
                            currentControl = this.m_R9ScanPointsTxtBox;
                            this.m_R9ScanPointsTxtBox.Focus();
                        }
                        this.m_R9ScanPointsTxtBox.Text = this.m_rangeScanPoints[8].Value.ToString();
                        this.m_R9ScanPointsUnitLbl.Text = "";
                        break;
                    case 9:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeScanPoints[9])
                        {
                            currentControl = this.m_R10ScanPointsTxtBox;
                            this.m_R10ScanPointsTxtBox.Focus();
                        }
                        this.m_R10ScanPointsTxtBox.Text = this.m_rangeScanPoints[9].Value.ToString();
                        this.m_R10ScanPointsUnitLbl.Text = "";
                        break;
                    default:
                        break;
                }
            });
        }
        /// <summary>
        /// Refreshes the PPRBW boxes of rows R6 to R10 with Value.ToString(). No unit label is
        /// written in this handler, so any label beside these boxes keeps its current text.
        /// </summary>
        private void RangePPRBW_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                switch (this.m_rangePPRBW.FindIndex(sender))
                {
                    case 5:
                        // As elsewhere, currentControl and focus move only when this PPRBW
                        // parameter is the active function's selected object.
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangePPRBW[5])
                        {
                            currentControl = this.m_R6PPRBWTxtBox;
                            this.m_R6PPRBWTxtBox.Focus();
                        }
                        // Only the box is set. Unlike scan points, no label line follows.
                        this.m_R6PPRBWTxtBox.Text = this.m_rangePPRBW[5].Value.ToString();
                        break;
                    case 6:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangePPRBW[6])
                        {
                            currentControl = this.m_R7PPRBWTxtBox;
                            this.m_R7PPRBWTxtBox.Focus();
                        }
                        this.m_R7PPRBWTxtBox.Text = this.m_rangePPRBW[6].Value.ToString();
                        break;
                    case 7:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangePPRBW[7])
                        {
                            currentControl = this.m_R8PPRBWTxtBox;
                            this.m_R8PPRBWTxtBox.Focus();
                        }
                        this.m_R8PPRBWTxtBox.Text = this.m_rangePPRBW[7].Value.ToString();
                        break;
                    case 8:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangePPRBW[8])
                        {
                            currentControl = this.m_R9PPRBWTxtBox;
                            this.m_R9PPRBWTxtBox.Focus();
                        }
                        this.m_R9PPRBWTxtBox.Text = this.m_rangePPRBW[8].Value.ToString();
                        break;
                    case 9:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangePPRBW[9])
                        {
                            currentControl = this.m_R10PPRBWTxtBox;
                            this.m_R10PPRBWTxtBox.Focus();
                        }
                        this.m_R10PPRBWTxtBox.Text = this.m_rangePPRBW[9].Value.ToString();
                        break;
                    default:
                        break;
                }
            });
        }
        /// <summary>
        /// Refreshes the log percent boxes of rows R6 to R10 from m_rangeLogPercent using
        /// Value.ToString(). Like PPRBW, it writes no unit label and follows the same position 5 to
        /// 9 mapping onto rows R6 to R10.
        /// </summary>
        private void RangeLogPercent_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                switch (this.m_rangeLogPercent.FindIndex(sender))
                {
                    case 5:
                        // The focus rule is unchanged: the box is focused only when the selected
                        // object is this log percent parameter.
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeLogPercent[5])
                        {
                            currentControl = this.m_R6LogPTxtBox;
                            this.m_R6LogPTxtBox.Focus();
                        }
                        // The value is shown through the default ToString() of its type, with no
                        // unit label.
                        this.m_R6LogPTxtBox.Text = this.m_rangeLogPercent[5].Value.ToString();
                        break;
                    case 6:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeLogPercent[6])
                        {
                            currentControl = this.m_R7LogPTxtBox;
                            this.m_R7LogPTxtBox.Focus();
                        }
                        this.m_R7LogPTxtBox.Text = this.m_rangeLogPercent[6].Value.ToString();
                        break;
                    case 7:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeLogPercent[7])
                        {
                            currentControl = this.m_R8LogPTxtBox;
                            this.m_R8LogPTxtBox.Focus();
                        }
                        this.m_R8LogPTxtBox.Text = this.m_rangeLogPercent[7].Value.ToString();
                        break;
                    case 8:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeLogPercent[8])
                        {
                            currentControl = this.m_R9LogPTxtBox;
                            this.m_R9LogPTxtBox.Focus();
                        }
                        this.m_R9LogPTxtBox.Text = this.m_rangeLogPercent[8].Value.ToString();
                        break;
                    case 9:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeLogPercent[9])
                        {
                            currentControl = this.m_R10LogPTxtBox;
                            this.m_R10LogPTxtBox.Focus();
                        }
                        this.m_R10LogPTxtBox.Text = this.m_rangeLogPercent[9].Value.ToString();
                        break;
                    default:
                        break;
                }
            });
        }
        /// <summary>
        /// Refreshes the scan time rows R6 to R10. Time columns use DoubleToTimeString for the box
        /// and TimeUnitString for the label, each called on the same Value, so the number shown and
        /// the unit beside it come from one reading of the parameter.
        /// </summary>
        private void RangeScanTime_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                switch (this.m_rangeScanTime.FindIndex(sender))
                {
                    case 5:
                        // The box is focused only when this scan time parameter is the active
                        // function's selected object. The text refresh after the block happens
                        // either way.
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeScanTime[5])
                        {
                            currentControl = this.m_R6ScanTimeTxtBox;
                            this.m_R6ScanTimeTxtBox.Focus();
                        }
                        // DoubleToTimeString takes only the value here, unlike the frequency
                        // formatter, which gets extra arguments. Its companion TimeUnitString
                        // supplies the label.
                        this.m_R6ScanTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(this.m_rangeScanTime[5].Value);
                        this.m_R6ScanTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(this.m_rangeScanTime[5].Value);
                        break;
                    case 6:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeScanTime[6])
                        {
                            currentControl = this.m_R7ScanTimeTxtBox;
                            this.m_R7ScanTimeTxtBox.Focus();
                        }
                        this.m_R7ScanTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(this.m_rangeScanTime[6].Value);
                        this.m_R7ScanTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(this.m_rangeScanTime[6].Value);
                        break;
                    case 7:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeScanTime[7])
                        {
                            currentControl = this.m_R8ScanTimeTxtBox;
                            this.m_R8ScanTimeTxtBox.Focus();
                        }
                        this.m_R8ScanTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(this.m_rangeScanTime[7].Value);
                        this.m_R8ScanTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(this.m_rangeScanTime[7].Value);
                        break;
                    case 8:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeScanTime[8])
                        {
                            currentControl = this.m_R9ScanTimeTxtBox;
                            this.m_R9ScanTimeTxtBox.Focus();
                        }
                        this.m_R9ScanTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(this.m_rangeScanTime[8].Value);
                        this.m_R9ScanTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(this.m_rangeScanTime[8].Value);
                        break;
                    case 9:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeScanTime[9])
                        {
                            currentControl = this.m_R10ScanTimeTxtBox;
                            this.m_R10ScanTimeTxtBox.Focus();
                        }
                        this.m_R10ScanTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(this.m_rangeScanTime[9].Value);
                        this.m_R10ScanTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(this.m_rangeScanTime[9].Value);
                        break;
                    default:
                        break;
                }
            });
        }
        /// <summary>
        /// Same handling as scan time but for m_rangeMeasTime and the MeasTime boxes and labels of
        /// rows R6 to R10. Positions outside 5 to 9 again reach default and change nothing.
        /// </summary>
        private void RangeMeasTime_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                switch (this.m_rangeMeasTime.FindIndex(sender))
                {
                    case 5:
                        // Focus and currentControl follow the selected object exactly as in the
                        // scan time handler.
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeMeasTime[5])
                        {
                            currentControl = this.m_R6MeasTimeTxtBox;
                            this.m_R6MeasTimeTxtBox.Focus();
                        }
                        // Box and label are both derived from the current Value of the measurement
                        // time parameter, read when the delegate runs.
                        this.m_R6MeasTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(this.m_rangeMeasTime[5].Value);
                        this.m_R6MeasTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(this.m_rangeMeasTime[5].Value);
                        break;
                    case 6:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeMeasTime[6])
                        {
                            currentControl = this.m_R7MeasTimeTxtBox;
                            this.m_R7MeasTimeTxtBox.Focus();
                        }
                        this.m_R7MeasTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(this.m_rangeMeasTime[6].Value);
                        this.m_R7MeasTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(this.m_rangeMeasTime[6].Value);
                        break;
                    case 7:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeMeasTime[7])
                        {
                            currentControl = this.m_R8MeasTimeTxtBox;
                            this.m_R8MeasTimeTxtBox.Focus();
                        }
                        this.m_R8MeasTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(this.m_rangeMeasTime[7].Value);
                        this.m_R8MeasTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(this.m_rangeMeasTime[7].Value);
                        break;
                    case 8:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeMeasTime[8])
                        {
                            currentControl = this.m_R9MeasTimeTxtBox;
                            this.m_R9MeasTimeTxtBox.Focus();
                        }
                        this.m_R9MeasTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(this.m_rangeMeasTime[8].Value);
                        this.m_R9MeasTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(this.m_rangeMeasTime[8].Value);
                        break;
                    // Position 9, row R10, is the last measurement time row. Adding a row needs
                    // another case here as in every other handler in this file.
                    case 9:
                        if (this.parentView.ActiveFunction.SelectedObject == this.m_rangeMeasTime[9])
                        {
                            currentControl = this.m_R10MeasTimeTxtBox;
                            this.m_R10MeasTimeTxtBox.Focus();
                        }
                        this.m_R10MeasTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(this.m_rangeMeasTime[9].Value);
                        this.m_R10MeasTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(this.m_rangeMeasTime[9].Value);
                        break;
                    default:
                        break;
                }
            });
        }
    }
}
