/*
 * Copies the stored settings of scan ranges 6 through 10 into their text boxes and unit labels,
 * and moves keyboard focus to one control of the selected range. ConnectTextBoxes reads per-range
 * arrays with zero-based indexes 5 to 9, so range N uses index N minus 1. The Select methods
 * instead switch on m_selectedRange.Value, which holds the one-based range number 6 to 10. Each
 * Select method sets the shared currentControl field first and then calls Focus on that same
 * control; a range number outside 6 to 10 matches no case and changes nothing.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.GenericFormControls;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Utility;
using Agilent.SA.Data;
using Agilent.SA.Dsp;
using Agilent.SA.Framework;
using Agilent.SA.Graph;
using Agilent.SA.GRCL;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Keysight.SA.Vsa.Steps;
using Keysight.SA.InstConfInterfaces;
using System.Runtime.Remoting.Messaging;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data.ResultTypes;
using Keysight.SA.Data;
namespace Agilent.SA.Measurements.FrequencyScan
{
    public partial class ScanTableSetupControl2 : ResultControl
    {

        /// <summary>
        /// Writes display text only and never reads the boxes back. It groups work by parameter,
        /// not by range: start, stop, RBW, step, measurement time, scan points, scan time,
        /// attenuation, points per RBW and log percent, each for ranges 6 to 10 in turn. The index
        /// is always the range number minus one, so m_rangeStart[5] feeds m_R6StartTxtBox and
        /// m_rangeStart[9] feeds m_R10StartTxtBox. Calling it again overwrites whatever text the
        /// user typed with the stored values.
        /// </summary>
        private void ConnectTextBoxes()
        {
            #region range 6 control data binding
            // The number and its unit come from two separate calls on the same Value, one for the
            // text box and one for the label. Both must keep reading the same array element, or
            // the label would name a unit that does not match the number shown.
            this.m_R6StartTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStart[5].Value, NumericStringFormatter.DigitRule.noTrailingZeros, false);
            this.m_R6StartUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStart[5].Value, true);
            #endregion range 6 control data binding

            #region range 7 control data binding
            // Range 7 reads index 6. This pattern of range number minus one repeats for every
            // parameter below.
            this.m_R7StartTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStart[6].Value, NumericStringFormatter.DigitRule.noTrailingZeros, false);
            this.m_R7StartUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStart[6].Value, true);
            #endregion range 7 control data binding

            #region range 8 control data binding
            this.m_R8StartTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStart[7].Value, NumericStringFormatter.DigitRule.noTrailingZeros, false);
            this.m_R8StartUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStart[7].Value, true);

            #endregion range 8 control data binding

            #region range 9 control data binding
            this.m_R9StartTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStart[8].Value, NumericStringFormatter.DigitRule.noTrailingZeros, false);
            this.m_R9StartUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStart[8].Value, true);

            #endregion range 9 control data binding

            #region range 10 control data binding
            this.m_R10StartTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStart[9].Value, NumericStringFormatter.DigitRule.noTrailingZeros, false);
            this.m_R10StartUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStart[9].Value, true);

            #endregion range 10 control data binding

            #region range 6 control data binding
            // Stop frequencies use the same noTrailingZeros formatting and the same unit-label
            // pairing as the start frequencies above, so start and stop of one range are shown
            // alike.
            this.m_R6StopTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStop[5].Value, NumericStringFormatter.DigitRule.noTrailingZeros, false);
            this.m_R6StopUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStop[5].Value, true);
            #endregion range 6 control data binding

            #region range 7 control data binding
            this.m_R7StopTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStop[6].Value, NumericStringFormatter.DigitRule.noTrailingZeros, false);
            this.m_R7StopUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStop[6].Value, true);
            #endregion range 7 control data binding

            #region range 8 control data binding
            this.m_R8StopTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStop[7].Value, NumericStringFormatter.DigitRule.noTrailingZeros, false);
            this.m_R8StopUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStop[7].Value, true);

            #endregion range 8 control data binding

            #region range 9 control data binding
            this.m_R9StopTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStop[8].Value, NumericStringFormatter.DigitRule.noTrailingZeros, false);
            this.m_R9StopUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStop[8].Value, true);

            #endregion range 9 control data binding

            #region range 10 control data binding
            this.m_R10StopTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStop[9].Value, NumericStringFormatter.DigitRule.noTrailingZeros, false);
            this.m_R10StopUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStop[9].Value, true);

            #endregion range 10 control data binding

            #region range 6 control data binding
            // RBW is formatted by the parameter's own FormatValue with the pattern "{0:A2}Hz", and
            // the result is split on a space. Element 0 goes to the box and element 1 to the unit
            // label. The formatted text must therefore contain a space between number and unit,
            // because index 1 is read. FormatValue runs twice here, once for each half.
            this.m_R6RBWTxtBox.Text = this.m_rangeRBW[5].FormatValue("{0:A2}Hz").Split(' ')[0];
            this.m_R6RBWUnitLbl.Text = this.m_rangeRBW[5].FormatValue("{0:A2}Hz").Split(' ')[1];
            #endregion range 6 control data binding

            #region range 7 control data binding
            this.m_R7RBWTxtBox.Text = this.m_rangeRBW[6].FormatValue("{0:A2}Hz").Split(' ')[0];
            this.m_R7RBWUnitLbl.Text = this.m_rangeRBW[6].FormatValue("{0:A2}Hz").Split(' ')[1];
            #endregion range 7 control data binding

            #region range 8 control data binding
            this.m_R8RBWTxtBox.Text = this.m_rangeRBW[7].FormatValue("{0:A2}Hz").Split(' ')[0];
            this.m_R8RBWUnitLbl.Text = this.m_rangeRBW[7].FormatValue("{0:A2}Hz").Split(' ')[1];

            #endregion range 8 control data binding

            #region range 9 control data binding
            this.m_R9RBWTxtBox.Text = this.m_rangeRBW[8].FormatValue("{0:A2}Hz").Split(' ')[0];
            this.m_R9RBWUnitLbl.Text = this.m_rangeRBW[8].FormatValue("{0:A2}Hz").Split(' ')[1];

            #endregion range 9 control data binding

            #region range 10 control data binding
            // Same split as for range 6, applied to m_rangeRBW[9]. The box gets the text before
            // the first space and the label gets the text after it.
            this.m_R10RBWTxtBox.Text = this.m_rangeRBW[9].FormatValue("{0:A2}Hz").Split(' ')[0];
            this.m_R10RBWUnitLbl.Text = this.m_rangeRBW[9].FormatValue("{0:A2}Hz").Split(' ')[1];

            #endregion range 10 control data binding

            #region range 6 control data binding
            // Step frequency uses the threeDigits digit rule, while start and stop use
            // noTrailingZeros. A step can therefore show different precision than the range edges,
            // even when both values sit on the same unit scale.
            this.m_R6StepTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStep[5].Value, NumericStringFormatter.DigitRule.threeDigits, false);
            this.m_R6StepUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStep[5].Value, true);

            #endregion range 6 control data binding

            #region range 7 control data binding
            this.m_R7StepTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStep[6].Value, NumericStringFormatter.DigitRule.threeDigits, false);
            this.m_R7StepUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStep[6].Value, true);

            #endregion range 7 control data binding

            #region range 8 control data binding
            this.m_R8StepTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStep[7].Value, NumericStringFormatter.DigitRule.threeDigits, false);
            this.m_R8StepUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStep[7].Value, true);

            #endregion range 8 control data binding

            #region range 9 control data binding
            this.m_R9StepTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStep[8].Value, NumericStringFormatter.DigitRule.threeDigits, false);
            this.m_R9StepUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStep[8].Value, true);

            #endregion range 9 control data binding

            #region range 10 control data binding
            // Range 10 step reads index 9, the last element this method touches in each per-range
            // array.
            this.m_R10StepTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStep[9].Value, NumericStringFormatter.DigitRule.threeDigits, false);
            this.m_R10StepUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStep[9].Value, true);

            #endregion range 10 control data binding

            #region range 6 control data binding
            // Measurement time uses the time formatter pair in place of the frequency pair. The
            // number comes from DoubleToTimeString and its unit from TimeUnitString, both called
            // on the same Value so they stay consistent.
            this.m_R6MeasTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeMeasTime[5].Value);
            this.m_R6MeasTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeMeasTime[5].Value);

            #endregion range 6 control data binding

            #region range 7 control data binding
            this.m_R7MeasTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeMeasTime[6].Value);
            this.m_R7MeasTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeMeasTime[6].Value);

            #endregion range 7 control data binding

            #region range 8 control data binding
            this.m_R8MeasTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeMeasTime[7].Value);
            this.m_R8MeasTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeMeasTime[7].Value);

            #endregion range 8 control data binding

            #region range 9 control data binding
            this.m_R9MeasTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeMeasTime[8].Value);
            this.m_R9MeasTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeMeasTime[8].Value);

            #endregion range 9 control data binding

            #region range 10 control data binding
            this.m_R10MeasTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeMeasTime[9].Value);
            this.m_R10MeasTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeMeasTime[9].Value);

            #endregion range 10 control data binding

            #region range 6 control data binding
            // Scan points are shown with plain ToString, so no scaling is applied and no unit
            // label exists. The text follows the current culture's number format.
            this.m_R6ScanPointsTxtBox.Text = m_rangeScanPoints[5].Value.ToString();
            #endregion range 6 control data binding

            #region range 7 control data binding
            this.m_R7ScanPointsTxtBox.Text = m_rangeScanPoints[6].Value.ToString();
            #endregion range 7 control data binding

            #region range 8 control data binding
            this.m_R8ScanPointsTxtBox.Text = m_rangeScanPoints[7].Value.ToString();
            #endregion range 8 control data binding

            #region range 9 control data binding
            this.m_R9ScanPointsTxtBox.Text = m_rangeScanPoints[8].Value.ToString();
            #endregion range 9 control data binding

            #region range 10 control data binding
            this.m_R10ScanPointsTxtBox.Text = m_rangeScanPoints[9].Value.ToString();
            #endregion range 10 control data binding

            #region range 6 control data binding
            // Scan time is formatted exactly like measurement time, with a number box and a
            // separate time unit label.
            this.m_R6ScanTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeScanTime[5].Value);
            this.m_R6ScanTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeScanTime[5].Value);
            #endregion range 6 control data binding

            #region range 7 control data binding
            this.m_R7ScanTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeScanTime[6].Value);
            this.m_R7ScanTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeScanTime[6].Value);
            #endregion range 7 control data binding

            #region range 8 control data binding
            this.m_R8ScanTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeScanTime[7].Value);
            this.m_R8ScanTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeScanTime[7].Value);

            #endregion range 8 control data binding

            #region range 9 control data binding
            this.m_R9ScanTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeScanTime[8].Value);
            this.m_R9ScanTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeScanTime[8].Value);

            #endregion range 9 control data binding

            #region range 10 control data binding
            // Last scan time entry, range 10 at index 9.
            this.m_R10ScanTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeScanTime[9].Value);
            this.m_R10ScanTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeScanTime[9].Value);

            #endregion range 10 control data binding

            #region range 6 control data binding
            // Attenuation sets only the text box, using the one-argument DoubleToFrequencyString
            // overload with its default digit rule. No unit label is written for this parameter.
            this.m_R6AttenTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeAtten[5].Value);
            #endregion range 6 control data binding

            #region range 7 control data binding
            this.m_R7AttenTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeAtten[6].Value);
            #endregion range 7 control data binding

            #region range 8 control data binding
            this.m_R8AttenTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeAtten[7].Value);

            #endregion range 8 control data binding

            #region range 9 control data binding
            this.m_R9AttenTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeAtten[8].Value);

            #endregion range 9 control data binding

            #region range 10 control data binding
            this.m_R10AttenTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeAtten[9].Value);

            #endregion range 10 control data binding

            #region range 6 control data binding
            // Points per RBW is written with plain ToString and has no unit label. This box is
            // filled for every range whatever its auto step mode; SelectPPRBW alone decides
            // whether it or the log percent box gets focus.
            this.m_R6PPRBWTxtBox.Text = m_rangePPRBW[5].Value.ToString();
            #endregion range 6 control data binding

            #region range 7 control data binding
            this.m_R7PPRBWTxtBox.Text = m_rangePPRBW[6].Value.ToString();
            #endregion range 7 control data binding

            #region range 8 control data binding
            this.m_R8PPRBWTxtBox.Text = m_rangePPRBW[7].Value.ToString();

            #endregion range 8 control data binding

            #region range 9 control data binding
            this.m_R9PPRBWTxtBox.Text = m_rangePPRBW[8].Value.ToString();

            #endregion range 9 control data binding

            #region range 10 control data binding
            this.m_R10PPRBWTxtBox.Text = m_rangePPRBW[9].Value.ToString();

            #endregion range 10 control data binding

            #region range 6 control data binding
            // The log percent box is filled with plain ToString even when the range is in Standard
            // auto step mode, so both alternative boxes always hold current values.
            this.m_R6LogPTxtBox.Text = m_rangeLogPercent[5].Value.ToString();
            #endregion range 6 control data binding

            #region range 7 control data binding
            this.m_R7LogPTxtBox.Text = m_rangeLogPercent[6].Value.ToString();
            #endregion range 7 control data binding

            #region range 8 control data binding
            this.m_R8LogPTxtBox.Text = m_rangeLogPercent[7].Value.ToString();

            #endregion range 8 control data binding

            #region range 9 control data binding
            this.m_R9LogPTxtBox.Text = m_rangeLogPercent[8].Value.ToString();

            #endregion range 9 control data binding

            #region range 10 control data binding
            this.m_R10LogPTxtBox.Text = m_rangeLogPercent[9].Value.ToString();

            #endregion range 10 control data binding

        }

        /// <summary>
        /// In C#, declared order sets the default values, so Off is 0, Low is 1 and Full is 2.
        /// </summary>
        private enum PreampType
        {
            Off,
            Low,
            Full
        };

        
        /// <summary>
        /// Focuses the points-per-RBW entry that is active for the selected range. The range number
        /// picks the row, and that range's auto step mode, read from m_rangeAutoStepRules at the
        /// range number minus one, picks the box. For example, with range 8 in log mode,
        /// m_rangeAutoStepRules[7] is not Standard, so m_R8LogPTxtBox becomes currentControl and
        /// gets focus.
        /// </summary>
        public void SelectPPRBW()
        {
            // Only 6 through 10 are handled. Any other value falls through the switch, and
            // currentControl and focus stay as they were.
            switch (m_selectedRange.Value)
            {
                // The else branch catches every mode other than Standard, not just Log, so any
                // other mode leads to the log percent box.
                case 6: if (m_rangeAutoStepRules[5].Value == RangeAutoStepMode.Standard)
                                {
                                    // currentControl is assigned before Focus and whatever Focus
                                    // returns. Control.Focus returns false without moving focus
                                    // when the box cannot take it, for example when it is hidden
                                    // or disabled, yet currentControl still names the box.
                                    this.currentControl = this.m_R6PPRBWTxtBox;
                                    this.m_R6PPRBWTxtBox.Focus();
                                }
                                else //RangeAutoStepMode.Log:
                                {
                                    this.currentControl = this.m_R6LogPTxtBox;
                                    this.m_R6LogPTxtBox.Focus();
                                }
                                break;
                // Range 7 checks m_rangeAutoStepRules[6], keeping the range number minus one
                // mapping used by ConnectTextBoxes.
                case 7: if (m_rangeAutoStepRules[6].Value == RangeAutoStepMode.Standard)
                                {
                                    this.currentControl = this.m_R7PPRBWTxtBox;
                                    this.m_R7PPRBWTxtBox.Focus();
                                }
                                else //RangeAutoStepMode.Log:
                                {
                                    this.currentControl = this.m_R7LogPTxtBox;
                                    this.m_R7LogPTxtBox.Focus();
                                }
                                break;
                case 8: if (m_rangeAutoStepRules[7].Value == RangeAutoStepMode.Standard)
                                {
                                    this.currentControl = this.m_R8PPRBWTxtBox;
                                    this.m_R8PPRBWTxtBox.Focus();
                                }
                                else //RangeAutoStepMode.Log:
                                {
                                    this.currentControl = this.m_R8LogPTxtBox;
                                    this.m_R8LogPTxtBox.Focus();
                                }
                                break;
                case 9: if (m_rangeAutoStepRules[8].Value == RangeAutoStepMode.Standard)
                                {
                                    this.currentControl = this.m_R9PPRBWTxtBox;
                                    this.m_R9PPRBWTxtBox.Focus();
                                }
                                else //RangeAutoStepMode.Log:
                                {
                                    this.currentControl = this.m_R9LogPTxtBox;
                                    this.m_R9LogPTxtBox.Focus();
                                }
                                break;
                // Range 10 reads index 9; a Standard mode gives m_R10PPRBWTxtBox, any other mode
                // gives m_R10LogPTxtBox.
                case 10: if (m_rangeAutoStepRules[9].Value == RangeAutoStepMode.Standard)
                                {
                                    this.currentControl = this.m_R10PPRBWTxtBox;
                                    this.m_R10PPRBWTxtBox.Focus();
                                }
                                else //RangeAutoStepMode.Log:
                                {
                                    this.currentControl = this.m_R10LogPTxtBox;
                                    this.m_R10LogPTxtBox.Focus();
                                }
                                break;
            }
        }

        /// <summary>
        /// Focuses the internal preamp combo box of the selected range. Unlike SelectPPRBW, no mode
        /// is checked, so range 6 always maps to m_R6IntpreampComboBox and so on up to range 10.
        /// </summary>
        public void SelectIntPreamp()
        {
            switch (m_selectedRange.Value)
            {
                // Each case sets currentControl and then calls Focus, so currentControl is updated
                // even if Focus returns false.
                case 6: 
                {
                       this.currentControl = this.m_R6IntpreampComboBox;
                       this.m_R6IntpreampComboBox.Focus();
                       break;
                }
                case 7: 
                {
                       this.currentControl = this.m_R7IntpreampComboBox;
                       this.m_R7IntpreampComboBox.Focus();
                       break;
                }
                case 8: 
                {
                      this.currentControl = this.m_R8IntpreampComboBox;
                      this.m_R8IntpreampComboBox.Focus();
                      break;
                }
                case 9: 
                {
                       this.currentControl = this.m_R9IntpreampComboBox;
                       this.m_R9IntpreampComboBox.Focus();
                       break;
                }
                // A selected range of 10 gives m_R10IntpreampComboBox. Values below 6 or above 10
                // match no case and leave currentControl unchanged.
                case 10:
                {
                        this.currentControl = this.m_R10IntpreampComboBox;
                        this.m_R10IntpreampComboBox.Focus();
                        break;
                }
            }

            
        }
        /// <summary>
        /// Focuses the RF input combo box of the selected range, using the same one-based switch on
        /// m_selectedRange.Value as the other Select methods.
        /// </summary>
        public void SelectRFInput()
        {
            switch (m_selectedRange.Value)
            {
                // Range 6 gives m_R6InputComboBox; currentControl is set first so it names the
                // target even when Focus does not move focus.
                case 6:
                    {
                        this.currentControl = this.m_R6InputComboBox;
                        this.m_R6InputComboBox.Focus();
                        break;
                    }
                case 7:
                    {
                        this.currentControl = this.m_R7InputComboBox;
                        this.m_R7InputComboBox.Focus();
                        break;
                    }
                case 8:
                    {
                        this.currentControl = this.m_R8InputComboBox;
                        this.m_R8InputComboBox.Focus();
                        break;
                    }
                case 9:
                    {
                        this.currentControl = this.m_R9InputComboBox;
                        this.m_R9InputComboBox.Focus();
                        break;
                    }
                case 10:
                    {
                        // Range 10 is the last case handled. Any other number leaves both
                        // currentControl and focus untouched.
                        this.currentControl = this.m_R10InputComboBox;
                        this.m_R10InputComboBox.Focus();
                        break;
                    }
            }
        }
        }
}
