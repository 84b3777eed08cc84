/*
 * Keeps a five-row scan range table in step with its backing parameters: each handler here reacts
 * to a value change in one column (start, stop, RBW, step, scan points, PPRBW, log percent, scan
 * time, measure time), finds which of the five rows raised it, and rewrites that row's text box
 * and, where one is set, its unit label. Every handler takes the same path: it wraps the work in a
 * MethodInvoker, hands it to ControlsHelper.SafeBeginInvoke with this control, maps sender to a
 * row with FindIndex, and then moves focus if that parameter is the one selected in the parent
 * view's active function. All handlers write the shared currentControl field and read
 * parentView.ActiveFunction, so together they decide which text box is treated as current. Rows
 * map by position: index 0 drives the R1 controls and index 4 drives R5, so each parameter list
 * must stay aligned with the control names.
 */
using System;
using System.Windows.Forms;

using Keysight.SA.Data;

using Agilent.SA.Utils;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.FrequencyScan
{
	public partial class ScanTableSetupControl : ResultControl
	{
		/// <summary>
		/// Handles a change on any start frequency parameter; one handler serves all five rows, and
		/// sender tells them apart. Value is read inside the lambda, so the text shows whatever
		/// Value holds when the delegate runs, not a copy taken when the event fired.
		/// </summary>
		private void RangeStartFreq_ValueChanged(object sender, EventArgs e)
		{
			// Everything that touches text boxes, labels and focus sits inside this delegate, so
			// none of it runs in the handler body itself; an update added outside the lambda would
			// not pass through SafeBeginInvoke like the rest.
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
			{
				// FindIndex gives the row of the sender within m_rangeStart; only results 0 to 4
				// have cases, so any other result leaves the table untouched.
				switch (m_rangeStart.FindIndex(sender))
				{
					case 0:
						{
							// Focus moves only when this exact parameter object is the active
							// function's selection; otherwise the row text is refreshed and Focus
							// is not called, so focus stays wherever it was.
							if (parentView.ActiveFunction.SelectedObject == m_rangeStart[0])
							{
								// currentControl is assigned before Focus is called, so anything
								// reacting to the focus change already sees the field pointing at
								// this box; the other handlers overwrite the same field in the
								// same way.
								currentControl = m_R1StartTxtBox;
								m_R1StartTxtBox.Focus();
							}

							// The number and its unit come from two separate
							// NumericStringFormatter calls on the same Value: the box gets the
							// numeric part with the arguments 9 and false, and the label gets the
							// unit text with true.
							m_R1StartTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStart[0].Value, 9, false);
							m_R1StartUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStart[0].Value, true);
						}

						break;
					// Cases 1 to 4 repeat case 0 for rows R2 to R5, so a change to one case has to
					// be made in all five to keep the rows alike.
					case 1:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeStart[1])
							{
								currentControl = m_R2StartTxtBox;
								m_R2StartTxtBox.Focus();
							}

							m_R2StartTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStart[1].Value, 9, false);
							m_R2StartUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStart[1].Value, true);
						}
						break;
					case 2:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeStart[2])
							{
								currentControl = m_R3StartTxtBox;
								m_R3StartTxtBox.Focus();
							}

							m_R3StartTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStart[2].Value, 9, false);
							m_R3StartUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStart[2].Value, true);
						}
						break;
					case 3:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeStart[3])
							{
								currentControl = m_R4StartTxtBox;
								m_R4StartTxtBox.Focus();
							}

							m_R4StartTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStart[3].Value, 9, false);
							m_R4StartUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStart[3].Value, true);
						}
						break;
					case 4:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeStart[4])
							{
								currentControl = m_R5StartTxtBox;
								m_R5StartTxtBox.Focus();
							}

							m_R5StartTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStart[4].Value, 9, false);
							m_R5StartUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStart[4].Value, true);
						}
						break;
				}
			}));
		}

		/// <summary>
		/// Same pattern as the start handler, driven by m_rangeStop and the Stop text boxes and
		/// labels, with identical formatter arguments, so the start and stop of a row display in
		/// the same form.
		/// </summary>
		private void RangeStopFreq_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
			{
				// A sender whose index in m_rangeStop is outside 0 to 4 matches no case and
				// changes nothing.
				switch (m_rangeStop.FindIndex(sender))
				{
					case 0:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeStop[0])
							{
								currentControl = m_R1StopTxtBox;
								m_R1StopTxtBox.Focus();
							}

							m_R1StopTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStop[0].Value, 9, false);
							m_R1StopUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStop[0].Value, true);
						}

						break;
					case 1:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeStop[1])
							{
								currentControl = m_R2StopTxtBox;
								m_R2StopTxtBox.Focus();
							}

							m_R2StopTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStop[1].Value, 9, false);
							m_R2StopUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStop[1].Value, true);
						}
						break;
					case 2:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeStop[2])
							{
								currentControl = m_R3StopTxtBox;
								m_R3StopTxtBox.Focus();
							}

							m_R3StopTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStop[2].Value, 9, false);
							m_R3StopUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStop[2].Value, true);
						}
						break;
					case 3:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeStop[3])
							{
								currentControl = m_R4StopTxtBox;
								m_R4StopTxtBox.Focus();
							}

							m_R4StopTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStop[3].Value, 9, false);
							m_R4StopUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStop[3].Value, true);
						}
						break;
					case 4:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeStop[4])
							{
								currentControl = m_R5StopTxtBox;
								m_R5StopTxtBox.Focus();
							}

							m_R5StopTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStop[4].Value, 9, false);
							m_R5StopUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStop[4].Value, true);
						}
						break;
				}
			}));
		}

		/// <summary>
		/// RBW rows take their text from the parameter's own FormatValue rather than from
		/// NumericStringFormatter, then split the formatted string into number and unit.
		/// </summary>
		private void RangeRBW_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
			{
				switch (m_rangeRBW.FindIndex(sender))
				{
					case 0:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeRBW[0])
							{
								currentControl = m_R1RBWTxtBox;
								m_R1RBWTxtBox.Focus();
							}

							// The format string "{0:A2}Hz" is applied and the result is split on
							// spaces: token 0 fills the box and token 1 the unit label. For a
							// result such as "1.5 kHz" the box shows "1.5" and the label "kHz".
							// The code therefore needs at least one space in the output, and the
							// string is formatted twice, once for each target.
							m_R1RBWTxtBox.Text = m_rangeRBW[0].FormatValue("{0:A2}Hz").Split(' ')[0];
							m_R1RBWUnitLbl.Text = m_rangeRBW[0].FormatValue("{0:A2}Hz").Split(' ')[1];
						}

						break;
					case 1:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeRBW[1])
							{
								currentControl = m_R2RBWTxtBox;
								m_R2RBWTxtBox.Focus();
							}

							m_R2RBWTxtBox.Text = m_rangeRBW[1].FormatValue("{0:A2}Hz").Split(' ')[0];
							m_R2RBWUnitLbl.Text = m_rangeRBW[1].FormatValue("{0:A2}Hz").Split(' ')[1];
						}
						break;
					case 2:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeRBW[2])
							{
								currentControl = m_R3RBWTxtBox;
								m_R3RBWTxtBox.Focus();
							}

							m_R3RBWTxtBox.Text = m_rangeRBW[2].FormatValue("{0:A2}Hz").Split(' ')[0];
							m_R3RBWUnitLbl.Text = m_rangeRBW[2].FormatValue("{0:A2}Hz").Split(' ')[1];
						}
						break;
					case 3:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeRBW[3])
							{
								currentControl = m_R4RBWTxtBox;
								m_R4RBWTxtBox.Focus();
							}

							m_R4RBWTxtBox.Text = m_rangeRBW[3].FormatValue("{0:A2}Hz").Split(' ')[0];
							m_R4RBWUnitLbl.Text = m_rangeRBW[3].FormatValue("{0:A2}Hz").Split(' ')[1];
						}
						break;
					case 4:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeRBW[4])
							{
								currentControl = m_R5RBWTxtBox;
								m_R5RBWTxtBox.Focus();
							}

							m_R5RBWTxtBox.Text = m_rangeRBW[4].FormatValue("{0:A2}Hz").Split(' ')[0];
							m_R5RBWUnitLbl.Text = m_rangeRBW[4].FormatValue("{0:A2}Hz").Split(' ')[1];
						}
						break;
				}
			}));
		}

		/// <summary>
		/// Step rows reuse the frequency formatter but pass 3 instead of 9 as its second argument,
		/// so a step's number is formatted differently from start and stop, while the unit label
		/// call matches theirs.
		/// </summary>
		private void RangeStep_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
			{
				switch (m_rangeStep.FindIndex(sender))
				{
					case 0:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeStep[0])
							{
								currentControl = m_R1StepTxtBox;
								m_R1StepTxtBox.Focus();
							}

							// Same box-then-label order as the start and stop columns; only the
							// second formatter argument differs.
							m_R1StepTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStep[0].Value, 3, false);
							m_R1StepUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStep[0].Value, true);
						}

						break;
					case 1:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeStep[1])
							{
								currentControl = m_R2StepTxtBox;
								m_R2StepTxtBox.Focus();
							}

							m_R2StepTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStep[1].Value, 3, false);
							m_R2StepUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStep[1].Value, true);
						}
						break;
					case 2:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeStep[2])
							{
								currentControl = m_R3StepTxtBox;
								m_R3StepTxtBox.Focus();
							}

							m_R3StepTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStep[2].Value, 3, false);
							m_R3StepUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStep[2].Value, true);
						}
						break;
					case 3:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeStep[3])
							{
								currentControl = m_R4StepTxtBox;
								m_R4StepTxtBox.Focus();
							}

							m_R4StepTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStep[3].Value, 3, false);
							m_R4StepUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStep[3].Value, true);
						}
						break;
					case 4:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeStep[4])
							{
								currentControl = m_R5StepTxtBox;
								m_R5StepTxtBox.Focus();
							}

							m_R5StepTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeStep[4].Value, 3, false);
							m_R5StepUnitLbl.Text = NumericStringFormatter.FreqUnitString(m_rangeStep[4].Value, true);
						}
						break;
				}
			}));
		}

		/// <summary>
		/// Scan point rows show the raw Value through ToString, with no formatter and no unit.
		/// </summary>
		private void RangeScanPoints_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
			{
				switch (m_rangeScanPoints.FindIndex(sender))
				{
					case 0:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeScanPoints[0])
							{
								currentControl = m_R1ScanPointsTxtBox;
								m_R1ScanPointsTxtBox.Focus();
							}

							// No scaling or unit is applied, so the box shows the value exactly as
							// its type prints it.
							m_R1ScanPointsTxtBox.Text = m_rangeScanPoints[0].Value.ToString();
							// The unit label is set to an empty string on every update, so any
							// text left in it is removed whenever a scan point value changes.
							m_R1ScanPointsUnitLbl.Text = "";
						}

						break;
					case 1:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeScanPoints[1])
							{
								currentControl = m_R2ScanPointsTxtBox;
								m_R2ScanPointsTxtBox.Focus();
							}

							m_R2ScanPointsTxtBox.Text = m_rangeScanPoints[1].Value.ToString();
							m_R2ScanPointsUnitLbl.Text = "";
						}
						break;
					case 2:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeScanPoints[2])
							{
								currentControl = m_R3ScanPointsTxtBox;
								m_R3ScanPointsTxtBox.Focus();
							}

							m_R3ScanPointsTxtBox.Text = m_rangeScanPoints[2].Value.ToString();
							m_R3ScanPointsUnitLbl.Text = "";
						}
						break;
					case 3:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeScanPoints[3])
							{
								currentControl = m_R4ScanPointsTxtBox;
								m_R4ScanPointsTxtBox.Focus();
							}

							m_R4ScanPointsTxtBox.Text = m_rangeScanPoints[3].Value.ToString();
							m_R4ScanPointsUnitLbl.Text = "";
						}
						break;
					case 4:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeScanPoints[4])
							{
								currentControl = m_R5ScanPointsTxtBox;
								m_R5ScanPointsTxtBox.Focus();
							}

							m_R5ScanPointsTxtBox.Text = m_rangeScanPoints[4].Value.ToString();
							m_R5ScanPointsUnitLbl.Text = "";
						}
						break;
				}
			}));
		}

		/// <summary>
		/// PPRBW rows have only a text box here: the value is written with ToString and no unit
		/// label is touched, unlike the frequency and time columns.
		/// </summary>
		private void RangePPRBW_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
			{
				switch (m_rangePPRBW.FindIndex(sender))
				{
					case 0:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangePPRBW[0])
							{
								currentControl = m_R1PPRBWTxtBox;
								m_R1PPRBWTxtBox.Focus();
							}

							m_R1PPRBWTxtBox.Text = m_rangePPRBW[0].Value.ToString();
						}

						break;
					case 1:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangePPRBW[1])
							{
								currentControl = m_R2PPRBWTxtBox;
								m_R2PPRBWTxtBox.Focus();
							}

							m_R2PPRBWTxtBox.Text = m_rangePPRBW[1].Value.ToString();
						}
						break;
					case 2:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangePPRBW[2])
							{
								currentControl = m_R3PPRBWTxtBox;
								m_R3PPRBWTxtBox.Focus();
							}

							m_R3PPRBWTxtBox.Text = m_rangePPRBW[2].Value.ToString();
						}
						break;
					case 3:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangePPRBW[3])
							{
								currentControl = m_R4PPRBWTxtBox;
								m_R4PPRBWTxtBox.Focus();
							}

							m_R4PPRBWTxtBox.Text = m_rangePPRBW[3].Value.ToString();
						}
						break;
					case 4:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangePPRBW[4])
							{
								currentControl = m_R5PPRBWTxtBox;
								m_R5PPRBWTxtBox.Focus();
							}

							m_R5PPRBWTxtBox.Text = m_rangePPRBW[4].Value.ToString();
						}
						break;
				}
			}));
		}

		/// <summary>
		/// Log percent rows follow the PPRBW pattern: text box only, plain ToString, no unit label.
		/// </summary>
		private void RangeLogPercent_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
			{
				switch (m_rangeLogPercent.FindIndex(sender))
				{
					case 0:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeLogPercent[0])
							{
								currentControl = m_R1LogPTxtBox;
								m_R1LogPTxtBox.Focus();
							}

							// The value is printed with plain ToString, and focus is handled the
							// same way as in every other column.
							m_R1LogPTxtBox.Text = m_rangeLogPercent[0].Value.ToString();
						}

						break;
					case 1:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeLogPercent[1])
							{
								currentControl = m_R2LogPTxtBox;
								m_R2LogPTxtBox.Focus();
							}

							m_R2LogPTxtBox.Text = m_rangeLogPercent[1].Value.ToString();
						}
						break;
					case 2:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeLogPercent[2])
							{
								currentControl = m_R3LogPTxtBox;
								m_R3LogPTxtBox.Focus();
							}

							m_R3LogPTxtBox.Text = m_rangeLogPercent[2].Value.ToString();
						}
						break;
					case 3:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeLogPercent[3])
							{
								currentControl = m_R4LogPTxtBox;
								m_R4LogPTxtBox.Focus();
							}

							m_R4LogPTxtBox.Text = m_rangeLogPercent[3].Value.ToString();
						}
						break;
					case 4:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeLogPercent[4])
							{
								currentControl = m_R5LogPTxtBox;
								m_R5LogPTxtBox.Focus();
							}

							m_R5LogPTxtBox.Text = m_rangeLogPercent[4].Value.ToString();
						}
						break;
				}
			}));
		}

		/// <summary>
		/// Scan time rows use the time pair of NumericStringFormatter: DoubleToTimeString for the
		/// box and TimeUnitString for the label. Both take the same Value, but number and unit are
		/// computed separately, so the two calls must choose the same scale for the row to read
		/// correctly.
		/// </summary>
		private void RangeScanTime_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
			{
				switch (m_rangeScanTime.FindIndex(sender))
				{
					case 0:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeScanTime[0])
							{
								currentControl = m_R1ScanTimeTxtBox;
								m_R1ScanTimeTxtBox.Focus();
							}

							// Box and label are written one after the other within the same
							// delegate run, each call reading Value again.
							m_R1ScanTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeScanTime[0].Value);
							m_R1ScanTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeScanTime[0].Value);
						}

						break;
					case 1:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeScanTime[1])
							{
								currentControl = m_R2ScanTimeTxtBox;
								m_R2ScanTimeTxtBox.Focus();
							}

							m_R2ScanTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeScanTime[1].Value);
							m_R2ScanTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeScanTime[1].Value);
						}
						break;
					case 2:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeScanTime[2])
							{
								currentControl = m_R3ScanTimeTxtBox;
								m_R3ScanTimeTxtBox.Focus();
							}

							m_R3ScanTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeScanTime[2].Value);
							m_R3ScanTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeScanTime[2].Value);
						}
						break;
					case 3:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeScanTime[3])
							{
								currentControl = m_R4ScanTimeTxtBox;
								m_R4ScanTimeTxtBox.Focus();
							}

							m_R4ScanTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeScanTime[3].Value);
							m_R4ScanTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeScanTime[3].Value);
						}
						break;
					case 4:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeScanTime[4])
							{
								currentControl = m_R5ScanTimeTxtBox;
								m_R5ScanTimeTxtBox.Focus();
							}

							m_R5ScanTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeScanTime[4].Value);
							m_R5ScanTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeScanTime[4].Value);
						}
						break;
				}
			}));
		}

		/// <summary>
		/// Measure time rows mirror scan time exactly, using m_rangeMeasTime and the MeasTime boxes
		/// and labels.
		/// </summary>
		private void RangeMeasTime_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
			{
				switch (m_rangeMeasTime.FindIndex(sender))
				{
					case 0:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeMeasTime[0])
							{
								currentControl = m_R1MeasTimeTxtBox;
								m_R1MeasTimeTxtBox.Focus();
							}

							// Same formatter pair as scan time; if one time column changes how it
							// is shown, this one needs the matching change to keep both columns
							// alike.
							m_R1MeasTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeMeasTime[0].Value);
							m_R1MeasTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeMeasTime[0].Value);
						}

						break;
					case 1:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeMeasTime[1])
							{
								currentControl = m_R2MeasTimeTxtBox;
								m_R2MeasTimeTxtBox.Focus();
							}

							m_R2MeasTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeMeasTime[1].Value);
							m_R2MeasTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeMeasTime[1].Value);
						}
						break;
					case 2:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeMeasTime[2])
							{
								currentControl = m_R3MeasTimeTxtBox;
								m_R3MeasTimeTxtBox.Focus();
							}

							m_R3MeasTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeMeasTime[2].Value);
							m_R3MeasTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeMeasTime[2].Value);
						}
						break;
					case 3:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeMeasTime[3])
							{
								currentControl = m_R4MeasTimeTxtBox;
								m_R4MeasTimeTxtBox.Focus();
							}

							m_R4MeasTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeMeasTime[3].Value);
							m_R4MeasTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeMeasTime[3].Value);
						}
						break;
					case 4:
						{
							if (parentView.ActiveFunction.SelectedObject == m_rangeMeasTime[4])
							{
								currentControl = m_R5MeasTimeTxtBox;
								m_R5MeasTimeTxtBox.Focus();
							}

							m_R5MeasTimeTxtBox.Text = NumericStringFormatter.DoubleToTimeString(m_rangeMeasTime[4].Value);
							m_R5MeasTimeUnitLbl.Text = NumericStringFormatter.TimeUnitString(m_rangeMeasTime[4].Value);
						}
						break;
				}
			}));
		}
	}
}
