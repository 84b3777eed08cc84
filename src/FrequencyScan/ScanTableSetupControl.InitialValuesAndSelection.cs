/*
 * Fills the five rows of the scan-range table from per-range parameter arrays, and moves keyboard
 * focus to one control in the row picked by m_selectedRange. Every m_range* array is read at
 * indices 0 to 4, one per row, so each must hold at least five entries or an index exception is
 * thrown. m_selectedRange is 1-based: a value n selects row n and array index n - 1.
 * ConnectCheckBoxes and ConnectTextBoxes only push parameter values into controls and read nothing
 * back. The Select methods store the chosen control in currentControl and then focus it, and leave
 * both unchanged for any selected range outside 1 to 5.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;

using Agilent.SA.Measurements;
using Agilent.SA.Measurements.FrequencyScan;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.FrequencyScan
{
	/// <summary>
	/// Summary description for ScanTableSetupControl.
	/// </summary>
	public partial class ScanTableSetupControl : ResultControl
	{
		#region Enums

		/// <summary>
		/// Declaration order fixes the underlying values: Off is 0, Low is 1 and Full is 2, so
		/// reordering the members changes any integer those names map to.
		/// </summary>
		private enum PreampType
		{
			Off,
			Low,
			Full
		}


		#endregion


		/// <summary>
		/// Copies each row's boolean state into its check boxes, row n taking index n - 1 of each
		/// array. Setting Checked to a new value raises the box's CheckedChanged event, so any
		/// handler attached to these boxes runs during this call.
		/// </summary>
		private void ConnectCheckBoxes()
		{
			// Range state
			m_Range1ChkBox.Checked = m_rangeState[0].Value;
			m_Range2ChkBox.Checked = m_rangeState[1].Value;
			m_Range3ChkBox.Checked = m_rangeState[2].Value;
			m_Range4ChkBox.Checked = m_rangeState[3].Value;
			m_Range5ChkBox.Checked = m_rangeState[4].Value;

			// RBW Mode
			m_R1RBWAutoChkBox.Checked = m_rangeRBWMode[0].Value;
			m_R2RBWAutoChkBox.Checked = m_rangeRBWMode[1].Value;
			m_R3RBWAutoChkBox.Checked = m_rangeRBWMode[2].Value;
			m_R4RBWAutoChkBox.Checked = m_rangeRBWMode[3].Value;
			m_R5RBWAutoChkBox.Checked = m_rangeRBWMode[4].Value;

			// Step Mode
			m_R1StepAutoChkBox.Checked = m_rangeStepMode[0].Value;
			m_R2StepAutoChkBox.Checked = m_rangeStepMode[1].Value;
			m_R3StepAutoChkBox.Checked = m_rangeStepMode[2].Value;
			m_R4StepAutoChkBox.Checked = m_rangeStepMode[3].Value;
			m_R5StepAutoChkBox.Checked = m_rangeStepMode[4].Value;

			// Meas Time Mode
			m_R1MeasTimeAutoChkBox.Checked = m_rangeMeasTimeMode[0].Value;
			m_R2MeasTimeAutoChkBox.Checked = m_rangeMeasTimeMode[1].Value;
			m_R3MeasTimeAutoChkBox.Checked = m_rangeMeasTimeMode[2].Value;
			m_R4MeasTimeAutoChkBox.Checked = m_rangeMeasTimeMode[3].Value;
			m_R5MeasTimeAutoChkBox.Checked = m_rangeMeasTimeMode[4].Value;
		}

		/// <summary>
		/// Writes each row's values as display text. Most quantities fill a text box plus a
		/// separate unit label, both derived from the same parameter value so number and unit stay
		/// in step. Scan points, points per RBW and log percent have no unit label.
		/// </summary>
		private void ConnectTextBoxes()
		{
			// Start Frequency

			m_R1StartTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStart[0].Value, 9, false);
			// The unit label is computed from the raw value, not from the text box, so both calls
			// must be given the same array entry.
			m_R1StartUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStart[0].Value, true);

			m_R2StartTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStart[1].Value, 9, false);
			m_R2StartUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStart[1].Value, true);

			m_R3StartTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStart[2].Value, 9, false);
			m_R3StartUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStart[2].Value, true);

			m_R4StartTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStart[3].Value, 9, false);
			m_R4StartUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStart[3].Value, true);

			m_R5StartTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStart[4].Value, 9, false);
			m_R5StartUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStart[4].Value, true);

			// Stop Frequency
			m_R1StopTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStop[0].Value, 9, false);
			m_R1StopUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStop[0].Value, true);

			m_R2StopTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStop[1].Value, 9, false);
			m_R2StopUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStop[1].Value, true);

			m_R3StopTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStop[2].Value, 9, false);
			m_R3StopUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStop[2].Value, true);

			m_R4StopTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStop[3].Value, 9, false);
			m_R4StopUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStop[3].Value, true);

			m_R5StopTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStop[4].Value, 9, false);
			m_R5StopUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStop[4].Value, true);

			// RBW
			m_R1RBWTxtBox.Text = ((INumericParameter)m_rangeRBW[0]).FormatValue("{0:A2}Hz").Split(' ')[0];
			// FormatValue produces one string that is split on a space. The part before the first
			// space becomes the number and the part after becomes the unit, so if the formatted
			// text were "9 kHz" the box gets "9" and the label "kHz". A result with no space makes
			// index 1 out of range and throws. The value is formatted twice, once for each
			// control.
			m_R1RBWUnitLbl.Text = ((INumericParameter)m_rangeRBW[0]).FormatValue("{0:A2}Hz").Split(' ')[1];

			m_R2RBWTxtBox.Text = ((INumericParameter)m_rangeRBW[1]).FormatValue("{0:A2}Hz").Split(' ')[0];
			m_R2RBWUnitLbl.Text = ((INumericParameter)m_rangeRBW[1]).FormatValue("{0:A2}Hz").Split(' ')[1];

			m_R3RBWTxtBox.Text = ((INumericParameter)m_rangeRBW[2]).FormatValue("{0:A2}Hz").Split(' ')[0];
			m_R3RBWUnitLbl.Text = ((INumericParameter)m_rangeRBW[2]).FormatValue("{0:A2}Hz").Split(' ')[1];

			m_R4RBWTxtBox.Text = ((INumericParameter)m_rangeRBW[3]).FormatValue("{0:A2}Hz").Split(' ')[0];
			m_R4RBWUnitLbl.Text = ((INumericParameter)m_rangeRBW[3]).FormatValue("{0:A2}Hz").Split(' ')[1];

			m_R5RBWTxtBox.Text = ((INumericParameter)m_rangeRBW[4]).FormatValue("{0:A2}Hz").Split(' ')[0];
			m_R5RBWUnitLbl.Text = ((INumericParameter)m_rangeRBW[4]).FormatValue("{0:A2}Hz").Split(' ')[1];

			// Step
			m_R1StepTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStep[0].Value, 3, false);
			// Step text passes 3 where start and stop pass 9 as the second formatter argument. The
			// unit label call is the same as for start and stop.
			m_R1StepUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStep[0].Value, true);

			m_R2StepTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStep[1].Value, 3, false);
			m_R2StepUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStep[1].Value, true);

			m_R3StepTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStep[2].Value, 3, false);
			m_R3StepUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStep[2].Value, true);

			m_R4StepTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStep[3].Value, 3, false);
			m_R4StepUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStep[3].Value, true);

			m_R5StepTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStep[4].Value, 3, false);
			m_R5StepUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStep[4].Value, true);

			// MeasTime
			m_R1MeasTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeMeasTime[0].Value);
			// Measurement time uses the time formatter pair rather than the frequency one, again
			// with matching text and unit calls on one value.
			m_R1MeasTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeMeasTime[0].Value);

			m_R2MeasTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeMeasTime[1].Value);
			m_R2MeasTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeMeasTime[1].Value);

			m_R3MeasTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeMeasTime[2].Value);
			m_R3MeasTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeMeasTime[2].Value);

			m_R4MeasTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeMeasTime[3].Value);
			m_R4MeasTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeMeasTime[3].Value);

			m_R5MeasTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeMeasTime[4].Value);
			m_R5MeasTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeMeasTime[4].Value);

			// ScanPoints
			m_R1ScanPointsTxtBox.Text = m_rangeScanPoints[0].Value.ToString();
			// Plain ToString uses the current culture's default numeric format, with no unit and
			// no digit control.
			m_R2ScanPointsTxtBox.Text = m_rangeScanPoints[1].Value.ToString();
			m_R3ScanPointsTxtBox.Text = m_rangeScanPoints[2].Value.ToString();
			m_R4ScanPointsTxtBox.Text = m_rangeScanPoints[3].Value.ToString();
			m_R5ScanPointsTxtBox.Text = m_rangeScanPoints[4].Value.ToString();

			// ScanTime
			m_R1ScanTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeScanTime[0].Value);
			m_R1ScanTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeScanTime[0].Value);

			m_R2ScanTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeScanTime[1].Value);
			m_R2ScanTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeScanTime[1].Value);

			m_R3ScanTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeScanTime[2].Value);
			m_R3ScanTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeScanTime[2].Value);

			m_R4ScanTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeScanTime[3].Value);
			m_R4ScanTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeScanTime[3].Value);

			m_R5ScanTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeScanTime[4].Value);
			m_R5ScanTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeScanTime[4].Value);

			// Attenuation
			m_R1AttenTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeAtten[0].Value);
			// Attenuation rows set only the text box, calling the frequency formatter with its
			// default arguments. No unit label is written here.
			m_R2AttenTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeAtten[1].Value);
			m_R3AttenTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeAtten[2].Value);
			m_R4AttenTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeAtten[3].Value);
			m_R5AttenTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeAtten[4].Value);

			// PPRBW
			m_R1PPRBWTxtBox.Text = m_rangePPRBW[0].Value.ToString();
			m_R2PPRBWTxtBox.Text = m_rangePPRBW[1].Value.ToString();
			m_R3PPRBWTxtBox.Text = m_rangePPRBW[2].Value.ToString();
			m_R4PPRBWTxtBox.Text = m_rangePPRBW[3].Value.ToString();
			m_R5PPRBWTxtBox.Text = m_rangePPRBW[4].Value.ToString();

			// Log Percent
			m_R1LogPTxtBox.Text = m_rangeLogPercent[0].Value.ToString();
			// Log percent, like points per RBW, is shown through plain ToString.
			m_R2LogPTxtBox.Text = m_rangeLogPercent[1].Value.ToString();
			m_R3LogPTxtBox.Text = m_rangeLogPercent[2].Value.ToString();
			m_R4LogPTxtBox.Text = m_rangeLogPercent[3].Value.ToString();
			m_R5LogPTxtBox.Text = m_rangeLogPercent[4].Value.ToString();
		}

		/// <summary>
		/// Focuses the step-rule entry for the selected row. The row's auto-step rule decides which
		/// of two text boxes gets the focus.
		/// </summary>
		public void SelectPPRBW()
		{
			switch (m_selectedRange.Value)
			{
				case 1:
					// The stored rule value is cast to RangeAutoStepMode. Only PointsPerRBW picks
					// the points-per-RBW box.
					if ((RangeAutoStepMode)m_rangeAutoStepRules[0].Value == RangeAutoStepMode.PointsPerRBW)
					{
						// currentControl is assigned before Focus is called, so it already names
						// the target when Focus raises the control's focus events.
						currentControl = m_R1PPRBWTxtBox;
						m_R1PPRBWTxtBox.Focus();
					}
					else
					{
						// Every other rule value, whatever it is, lands on the log-percent box.
						currentControl = m_R1LogPTxtBox;
						m_R1LogPTxtBox.Focus();
					}
					break;
				case 2:
					if ((RangeAutoStepMode)m_rangeAutoStepRules[1].Value == RangeAutoStepMode.PointsPerRBW)
					{
						currentControl = m_R2PPRBWTxtBox;
						m_R2PPRBWTxtBox.Focus();
					}
					else
					{
						currentControl = m_R2LogPTxtBox;
						m_R2LogPTxtBox.Focus();
					}
					break;
				case 3:
					if ((RangeAutoStepMode)m_rangeAutoStepRules[2].Value == RangeAutoStepMode.PointsPerRBW)
					{
						currentControl = m_R3PPRBWTxtBox;
						m_R3PPRBWTxtBox.Focus();
					}
					else
					{
						currentControl = m_R3LogPTxtBox;
						m_R3LogPTxtBox.Focus();
					}
					break;
				case 4:
					if ((RangeAutoStepMode)m_rangeAutoStepRules[3].Value == RangeAutoStepMode.PointsPerRBW)
					{
						currentControl = m_R4PPRBWTxtBox;
						m_R4PPRBWTxtBox.Focus();
					}
					else
					{
						currentControl = m_R4LogPTxtBox;
						m_R4LogPTxtBox.Focus();
					}
					break;
				case 5:
					if ((RangeAutoStepMode)m_rangeAutoStepRules[4].Value == RangeAutoStepMode.PointsPerRBW)
					{
						currentControl = m_R5PPRBWTxtBox;
						m_R5PPRBWTxtBox.Focus();
					}
					else
					{
						currentControl = m_R5LogPTxtBox;
						m_R5LogPTxtBox.Focus();
					}
					break;
			}
		}

		/// <summary>
		/// Picks the selected row's internal-preamp combo box by the same 1-based mapping. Values
		/// outside 1 to 5 match no case.
		/// </summary>
		public void SelectIntPreamp()
		{
			switch (m_selectedRange.Value)
			{
				case 1:
					currentControl = m_R1IntpreampComboBox;
					// Focus returns false when the control cannot take focus, and that result is
					// ignored. currentControl is updated either way, so it may name a control that
					// is not actually focused.
					m_R1IntpreampComboBox.Focus();
					break;
				case 2:
					currentControl = m_R2IntpreampComboBox;
					m_R2IntpreampComboBox.Focus();
					break;
				case 3:
					currentControl = m_R3IntpreampComboBox;
					m_R3IntpreampComboBox.Focus();
					break;
				case 4:
					currentControl = m_R4IntpreampComboBox;
					m_R4IntpreampComboBox.Focus();
					break;
				case 5:
					currentControl = m_R5IntpreampComboBox;
					m_R5IntpreampComboBox.Focus();
					break;
			}
		}
		/// <summary>
		/// Focuses the RF input combo box of the selected row, with the same case layout and the
		/// same out-of-range behaviour as SelectIntPreamp.
		/// </summary>
		public void SelectRFInput()
		{
			switch (m_selectedRange.Value)
			{
				case 1:
					// As in the other Select methods, the field is set first and then focus is
					// requested on the same combo box.
					currentControl = m_R1InputComboBox;
					m_R1InputComboBox.Focus();
					break;
				case 2:
					currentControl = m_R2InputComboBox;
					m_R2InputComboBox.Focus();
					break;
				case 3:
					currentControl = m_R3InputComboBox;
					m_R3InputComboBox.Focus();
					break;
				case 4:
					currentControl = m_R4InputComboBox;
					m_R4InputComboBox.Focus();
					break;
				case 5:
					currentControl = m_R5InputComboBox;
					m_R5InputComboBox.Focus();
					break;
			}
		}
	}
}
