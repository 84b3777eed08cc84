using System;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.GpsaTypes;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public partial class ScanTableSetupControl : ResultControl
    {
        #region onParameterValueChanged

        /// <summary>
        /// Handles <see cref="IRelativeAmplitudeParameter.ValueChanged"/> event of parameter
        /// "Atten", where Atten is an array. 
        /// </summary>
        /// <remarks>
        /// This handler takes care of updating the control that tracks parameter Atten's value.
        /// This handler is shared by and should be added to all (possibly multiple) parameters
        /// in the Atten parameter array.
        /// </remarks>
        private void RangeAtten_ValueChanged(object sender, EventArgs e)
        {
            // Parameter events can arrive off the UI thread, so all control access is marshalled
            // onto this control's thread. The update runs later, not before this handler returns.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // FindIndex maps the sending parameter back to its range slot, 0 to 4. A sender
                // that is not in the array matches none of the branches below, so nothing is
                // updated.
                int index = m_rangeAtten.FindIndex(sender);
                // Each slot is tied by hand to one fixed text box. Adding a sixth range needs a
                // new branch here and in every handler below.
                if (index == 0)
                {
                    // focus the text box if the user is actively selecting this parameter
                    if (parentView.ActiveFunction.SelectedObject == m_rangeAtten[0])
                    { currentControl = m_R1AttenTxtBox; m_R1AttenTxtBox.Focus(); }

                    // The text is refreshed even when focus was not moved, so the box always shows
                    // the parameter's current value.
                    m_R1AttenTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeAtten[0].Value);
                }
                if (index == 1)
                {
                    // focus the text box if the user is actively selecting this parameter
                    if (parentView.ActiveFunction.SelectedObject == m_rangeAtten[1])
                    { currentControl = m_R2AttenTxtBox; m_R2AttenTxtBox.Focus(); }

                    m_R2AttenTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeAtten[1].Value);
                }
                if (index == 2)
                {
                    // focus the text box if the user is actively selecting this parameter
                    if (parentView.ActiveFunction.SelectedObject == m_rangeAtten[2])
                    { currentControl = m_R3AttenTxtBox; m_R3AttenTxtBox.Focus(); }

                    m_R3AttenTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeAtten[2].Value);
                }
                if (index == 3)
                {
                    // focus the text box if the user is actively selecting this parameter
                    if (parentView.ActiveFunction.SelectedObject == m_rangeAtten[3])
                    { currentControl = m_R4AttenTxtBox; m_R4AttenTxtBox.Focus(); }

                    m_R4AttenTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeAtten[3].Value);
                }
                if (index == 4)
                {
                    // focus the text box if the user is actively selecting this parameter
                    if (parentView.ActiveFunction.SelectedObject == m_rangeAtten[4])
                    { currentControl = m_R5AttenTxtBox; m_R5AttenTxtBox.Focus(); }

                    m_R5AttenTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeAtten[4].Value);
                }
            }
            );
        }
        /// <summary>
        /// Handles <see cref="IBooleanParameter.ValueChanged"/> event of parameter
        /// "State", where State is an array. 
        /// </summary>
        /// <remarks>
        /// This handler takes care of updating the control that tracks parameter State's value.
        /// This handler is shared by and should be added to all (possibly multiple) parameters
        /// in the State parameter array.
        /// </remarks>
        private void RangeState_ValueChanged(object sender, EventArgs e)
        {
            // This is marshalled to the UI thread for the same reason as the Atten handler.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // The checkbox for each range mirrors whether that range takes part in the scan.
                // An index outside 0 to 4 leaves every checkbox untouched.
                int index = m_rangeState.FindIndex(sender);
                if (index == 0)
                {
                    m_Range1ChkBox.Checked = m_rangeState[0].Value;
                }
                if (index == 1)
                {
                    m_Range2ChkBox.Checked = m_rangeState[1].Value;
                }
                if (index == 2)
                {
                    m_Range3ChkBox.Checked = m_rangeState[2].Value;
                }
                if (index == 3)
                {
                    m_Range4ChkBox.Checked = m_rangeState[3].Value;
                }
                if (index == 4)
                {
                    m_Range5ChkBox.Checked = m_rangeState[4].Value;
                }
            }
            );
        }
        /// <summary>
        /// Handles <see cref="IBooleanParameter.ValueChanged"/> event of parameter
        /// "RBWMode", where RBWMode is an array. 
        /// </summary>
        /// <remarks>
        /// This handler takes care of updating the control that tracks parameter RBWMode's value.
        /// This handler is shared by and should be added to all (possibly multiple) parameters
        /// in the RBWMode parameter array.
        /// </remarks>
        private void RangeRBWMode_ValueChanged(object sender, EventArgs e)
        {
            // This is marshalled to the UI thread before the checkbox is touched.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // A checked box means the RBW for that range is in auto mode. Each slot maps to
                // one fixed checkbox.
                int index = m_rangeRBWMode.FindIndex(sender);
                if (index == 0)
                {
                    m_R1RBWAutoChkBox.Checked = m_rangeRBWMode[0].Value;
                }
                if (index == 1)
                {
                    m_R2RBWAutoChkBox.Checked = m_rangeRBWMode[1].Value;
                }
                if (index == 2)
                {
                    m_R3RBWAutoChkBox.Checked = m_rangeRBWMode[2].Value;
                }
                if (index == 3)
                {
                    m_R4RBWAutoChkBox.Checked = m_rangeRBWMode[3].Value;
                }
                if (index == 4)
                {
                    m_R5RBWAutoChkBox.Checked = m_rangeRBWMode[4].Value;
                }
            }
            );
        }
        /// <summary>
        /// Handles <see cref="IBooleanParameter.ValueChanged"/> event of parameter
        /// "StepMode", where StepMode is an array. 
        /// </summary>
        /// <remarks>
        /// This handler takes care of updating the control that tracks parameter StepMode's value.
        /// This handler is shared by and should be added to all (possibly multiple) parameters
        /// in the StepMode parameter array.
        /// </remarks>
        private void RangeStepMode_ValueChanged(object sender, EventArgs e)
        {
            // This is marshalled to the UI thread before the checkbox is touched.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // A checked box means the step for that range is in auto mode. Slots outside 0 to
                // 4 are ignored.
                int index = m_rangeStepMode.FindIndex(sender);
                if (index == 0)
                {
                    m_R1StepAutoChkBox.Checked = m_rangeStepMode[0].Value;
                }
                if (index == 1)
                {
                    m_R2StepAutoChkBox.Checked = m_rangeStepMode[1].Value;
                }
                if (index == 2)
                {
                    m_R3StepAutoChkBox.Checked = m_rangeStepMode[2].Value;
                }
                if (index == 3)
                {
                    m_R4StepAutoChkBox.Checked = m_rangeStepMode[3].Value;
                }
                if (index == 4)
                {
                    m_R5StepAutoChkBox.Checked = m_rangeStepMode[4].Value;
                }
            }
            );
        }
        /// <summary>
        /// Handles <see cref="IBooleanParameter.ValueChanged"/> event of parameter
        /// "ScanPointsMode", where ScanPointsMode is an array. 
        /// </summary>
        /// <remarks>
        /// This handler takes care of updating the control that tracks parameter ScanPointsMode's value.
        /// This handler is shared by and should be added to all (possibly multiple) parameters
        /// in the ScanPointsMode parameter array.
        /// </remarks>
        private void RangeScanPointsMode_ValueChanged(object sender, EventArgs e)
        {
            // This is marshalled to the UI thread before the checkbox is touched.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // A checked box means the scan points for that range are in auto mode. Slots
                // outside 0 to 4 are ignored.
                int index = m_rangeScanPointsMode.FindIndex(sender);
                if (index == 0)
                {
                    m_R1ScanPointsAutoChkBox.Checked = m_rangeScanPointsMode[0].Value;
                }
                if (index == 1)
                {
                    m_R2ScanPointsAutoChkBox.Checked = m_rangeScanPointsMode[1].Value;
                }
                if (index == 2)
                {
                    m_R3ScanPointsAutoChkBox.Checked = m_rangeScanPointsMode[2].Value;
                }
                if (index == 3)
                {
                    m_R4ScanPointsAutoChkBox.Checked = m_rangeScanPointsMode[3].Value;
                }
                if (index == 4)
                {
                    m_R5ScanPointsAutoChkBox.Checked = m_rangeScanPointsMode[4].Value;
                }
            }
            );
        }
        /// <summary>
        /// Handles <see cref="IBooleanParameter.ValueChanged"/> event of parameter
        /// "ScanTimeMode", where ScanTimeMode is an array. 
        /// </summary>
        /// <remarks>
        /// This handler takes care of updating the control that tracks parameter ScanTimeMode's value.
        /// This handler is shared by and should be added to all (possibly multiple) parameters
        /// in the ScanTimeMode parameter array.
        /// </remarks>
        private void RangeScanTimeMode_ValueChanged(object sender, EventArgs e)
        {
            // This is marshalled to the UI thread before the checkbox is touched.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // A checked box means the scan time for that range is in auto mode. Slots outside
                // 0 to 4 are ignored.
                int index = m_rangeScanTimeMode.FindIndex(sender);
                if (index == 0)
                {
                    m_R1ScanTimeAutoChkBox.Checked = m_rangeScanTimeMode[0].Value;
                }
                if (index == 1)
                {
                    m_R2ScanTimeAutoChkBox.Checked = m_rangeScanTimeMode[1].Value;
                }
                if (index == 2)
                {
                    m_R3ScanTimeAutoChkBox.Checked = m_rangeScanTimeMode[2].Value;
                }
                if (index == 3)
                {
                    m_R4ScanTimeAutoChkBox.Checked = m_rangeScanTimeMode[3].Value;
                }
                if (index == 4)
                {
                    m_R5ScanTimeAutoChkBox.Checked = m_rangeScanTimeMode[4].Value;
                }
            }
            );
        }
        /// <summary>
        /// Handles <see cref="IBooleanParameter.ValueChanged"/> event of parameter
        /// "MeasTimeMode", where MeasTimeMode is an array. 
        /// </summary>
        /// <remarks>
        /// This handler takes care of updating the control that tracks parameter MeasTimeMode's value.
        /// This handler is shared by and should be added to all (possibly multiple) parameters
        /// in the MeasTimeMode parameter array.
        /// </remarks>
        private void RangeMeasTimeMode_ValueChanged(object sender, EventArgs e)
        {
            // This is marshalled to the UI thread before the checkbox is touched.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // A checked box means the measurement time for that range is in auto mode. Slots
                // outside 0 to 4 are ignored.
                int index = m_rangeMeasTimeMode.FindIndex(sender);
                if (index == 0)
                {
                    m_R1MeasTimeAutoChkBox.Checked = m_rangeMeasTimeMode[0].Value;
                }
                if (index == 1)
                {
                    m_R2MeasTimeAutoChkBox.Checked = m_rangeMeasTimeMode[1].Value;
                }
                if (index == 2)
                {
                    m_R3MeasTimeAutoChkBox.Checked = m_rangeMeasTimeMode[2].Value;
                }
                if (index == 3)
                {
                    m_R4MeasTimeAutoChkBox.Checked = m_rangeMeasTimeMode[3].Value;
                }
                if (index == 4)
                {
                    m_R5MeasTimeAutoChkBox.Checked = m_rangeMeasTimeMode[4].Value;
                }
            }
            );
        }
        /// <summary>
        /// Handles <see cref="IBooleanParameter.ValueChanged"/> event of parameter
        /// "Autorange", where Autorange is an array. 
        /// </summary>
        /// <remarks>
        /// This handler takes care of updating the control that tracks parameter Autorange's value.
        /// This handler is shared by and should be added to all (possibly multiple) parameters
        /// in the Autorange parameter array.
        /// </remarks>
        private void RangeAutorange_ValueChanged(object sender, EventArgs e)
        {
            // This is marshalled to the UI thread before the combo box selection changes.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                int index = m_rangeAutorange.FindIndex(sender);
                if (index == 0)
                {
                    // The parameter value itself is used as the selected item, so the combo box
                    // items must be the same values the parameter holds. Otherwise the selection
                    // cannot match.
                    m_R1AutorangeComboBox.SelectedItem = (m_rangeAutorange[0].Value);
                }
                if (index == 1)
                {
                    m_R2AutorangeComboBox.SelectedItem = (m_rangeAutorange[1].Value);
                }
                if (index == 2)
                {
                    m_R3AutorangeComboBox.SelectedItem = (m_rangeAutorange[2].Value);
                }
                if (index == 3)
                {
                    m_R4AutorangeComboBox.SelectedItem = (m_rangeAutorange[3].Value);
                }
                if (index == 4)
                {
                    m_R5AutorangeComboBox.SelectedItem = (m_rangeAutorange[4].Value);
                }
            }
            );
        }
        /// <summary>
        /// Handles <see cref="IBooleanParameter.ValueChanged"/> event of parameter
        /// "AutoPreamp", where AutoPreamp is an array. 
        /// </summary>
        /// <remarks>
        /// This handler takes care of updating the control that tracks parameter AutoPreamp's value.
        /// This handler is shared by and should be added to all (possibly multiple) parameters
        /// in the AutoPreamp parameter array.
        /// </remarks>
        private void RangeAutoPreamp_ValueChanged(object sender, EventArgs e)
        {
            // This is marshalled to the UI thread before the combo box selection changes.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                int index = m_rangeAutoPreamp.FindIndex(sender);
                if (index == 0)
                {
                    // As with Autorange, the combo box items must be the parameter's own values
                    // for this selection to take effect.
                    m_R1AutoPreampComboBox.SelectedItem = (m_rangeAutoPreamp[0].Value);
                }
                if (index == 1)
                {
                    m_R2AutoPreampComboBox.SelectedItem = (m_rangeAutoPreamp[1].Value);
                }
                if (index == 2)
                {
                    m_R3AutoPreampComboBox.SelectedItem = (m_rangeAutoPreamp[2].Value);
                }
                if (index == 3)
                {
                    m_R4AutoPreampComboBox.SelectedItem = (m_rangeAutoPreamp[3].Value);
                }
                if (index == 4)
                {
                    m_R5AutoPreampComboBox.SelectedItem = (m_rangeAutoPreamp[4].Value);
                }
            }
            );
        }
        /// <summary>
        /// Handles <see cref="IBooleanParameter.ValueChanged"/> event of parameter
        /// "IntPreampState", where IntPreampState is an array. 
        /// </summary>
        /// <remarks>
        /// This handler takes care of updating the parameter IntPreamp's value.
        /// </remarks>
        private void RangeIntPreampState_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // Unlike the handlers that only update controls, this index is used directly to
                // address three parallel arrays. The sender must belong to m_rangeIntPreampState,
                // and the State, Band and IntPreamp arrays must share the same range order.
                int index = m_rangeIntPreampState.FindIndex(sender);
                // The combined IntPreamp value is derived from state and band together. An off
                // state always gives Off whatever the band is. An on state gives Low for BandLow
                // and Full for every other band, so BandFull and any other band value both give
                // Full.
                if (!m_rangeIntPreampState[index].Value)
                {
                    m_rangeIntPreamp[index].Value = PreampType.Off;
                }
                else
                {
                    if ((PreampBand)m_rangeIntPreampBand[index].Value == PreampBand.BandLow)
                    {
                        m_rangeIntPreamp[index].Value = PreampType.Low;
                    }
                    else
                    {
                        m_rangeIntPreamp[index].Value = PreampType.Full;
                    }
                }
            }
            );
        }
        /// <summary>
        /// Handles <see cref="IEnumParameter.ValueChanged"/> event of parameter
        /// "IntPreampBand", where IntPreampBand is an array. 
        /// </summary>
        /// <remarks>
        /// This handler takes care of updating the parameter IntPreamp's value.
        /// </remarks>
        private void RangeIntPreampBand_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // This does the same derivation as the State handler, so a change of either half
                // rebuilds the combined value. The two handlers must stay identical, or the result
                // would depend on which half changed last.
                int index = m_rangeIntPreampBand.FindIndex(sender);
                // The band alone never turns the preamp on. While the state is off, a band change
                // still leaves the combined value at Off.
                if (!m_rangeIntPreampState[index].Value)
                {
                    m_rangeIntPreamp[index].Value = PreampType.Off;
                }
                else
                {
                    if ((PreampBand)m_rangeIntPreampBand[index].Value == PreampBand.BandLow)
                    {
                        m_rangeIntPreamp[index].Value = PreampType.Low;
                    }
                    else
                    {
                        m_rangeIntPreamp[index].Value = PreampType.Full;
                    }
                }
            }
            );
        }
        /// <summary>
        /// Handles <see cref="IEnumParameter.ValueChanged"/> event of parameter
        /// "RFInput", where RFInput is an array. 
        /// </summary>
        /// <remarks>
        /// This handler takes care of updating the control that tracks parameter RFInput's value.
        /// This handler is shared by and should be added to all (possibly multiple) parameters
        /// in the RFInput parameter array.
        /// </remarks>
        private void RangeRFInput_ValueChanged(object sender, EventArgs e)
        {
            // This is marshalled to the UI thread before the combo box selection changes.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // The input choice for each range is shown by selecting the parameter value in
                // that range's combo box. Slots outside 0 to 4 are ignored.
                int index = m_rangeRFInput.FindIndex(sender);
                if (index == 0)
                {
                    // The combo box items must hold the same values as the RFInput parameter for
                    // the selection to match.
                    m_R1InputComboBox.SelectedItem = (m_rangeRFInput[0].Value);
                }
                if (index == 1)
                {
                    m_R2InputComboBox.SelectedItem = (m_rangeRFInput[1].Value);
                }
                if (index == 2)
                {
                    m_R3InputComboBox.SelectedItem = (m_rangeRFInput[2].Value);
                }
                if (index == 3)
                {
                    m_R4InputComboBox.SelectedItem = (m_rangeRFInput[3].Value);
                }
                if (index == 4)
                {
                    m_R5InputComboBox.SelectedItem = (m_rangeRFInput[4].Value);
                }
            }
            );
        }
        /// <summary>
        /// Handles <see cref="IEnumParameter.ValueChanged"/> event of parameter
        /// "IntPreamp", where IntPreamp is an array. 
        /// </summary>
        /// <remarks>
        /// This handler takes care of updating the control that tracks parameter IntPreamp's value.
        /// This handler is shared by and should be added to all (possibly multiple) parameters
        /// in the IntPreamp parameter array.
        /// </remarks>
        private void RangeIntPreamp_ValueChanged(object sender, EventArgs e)
        {
            // Both the derived state and band writes and the combo box update happen on the UI
            // thread inside a single queued delegate.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // The sender's position selects both the range and the matching State and Band
                // entries, so all four per-range arrays must stay in the same order.
                int index = m_rangeIntPreamp.FindIndex(sender);
                // The combined preamp choice is split back into its two parts: Off clears the
                // state only and leaves the band as it was, while Low and Full turn the state on
                // and set the matching band.
                if (((PreampType)m_rangeIntPreamp[index].Value) == PreampType.Off)
                {
                    m_rangeIntPreampState[index].Value = false;
                }
                else if (((PreampType)m_rangeIntPreamp[index].Value) == PreampType.Low)
                {
                    // The state is set before the band. If these writes raise ValueChanged, the
                    // State and Band handlers are queued through SafeBeginInvoke and so run after
                    // this delegate has set both values. They then recompute the combined value
                    // from a consistent pair: Low gives true with BandLow, which maps back to Low.
                    m_rangeIntPreampState[index].Value = true;
                    m_rangeIntPreampBand[index].Value = PreampBand.BandLow;
                }
                else
                {
                    // Any PreampType other than Off and Low lands here and is treated as the full
                    // band. That includes any value added to the enum later.
                    m_rangeIntPreampState[index].Value = true;
                    m_rangeIntPreampBand[index].Value = PreampBand.BandFull;
                }
                // The combo box is updated after the state and band parameters so that the display
                // shows the combined value that the split was derived from.
                if (index == 0)
                {
                    // The combo box is selected by the combined PreampType value, so its items
                    // must be PreampType values.
                    m_R1IntpreampComboBox.SelectedItem = (m_rangeIntPreamp[0].Value);
                }
                if (index == 1)
                {
                    m_R2IntpreampComboBox.SelectedItem = (m_rangeIntPreamp[1].Value);
                }
                if (index == 2)
                {
                    m_R3IntpreampComboBox.SelectedItem = (m_rangeIntPreamp[2].Value);
                }
                if (index == 3)
                {
                    m_R4IntpreampComboBox.SelectedItem = (m_rangeIntPreamp[3].Value);
                }
                if (index == 4)
                {
                    m_R5IntpreampComboBox.SelectedItem = (m_rangeIntPreamp[4].Value);
                }
            }
            );
        }
        #endregion
    }
}
