/*
 * Keeps the setup panel's per-range controls for the ranges at indexes 5 through 9 in step with
 * their backing parameter collections, such as m_rangeAtten, m_rangeState and m_rangeIntPreamp.
 * Each handler passes a delegate to ControlsHelper.SafeBeginInvoke with this control as the
 * target. The delegate locates the raising element with FindIndex and copies that element's value
 * into the matching textbox, checkbox or combo box. The internal preamp handlers also write into
 * each other's collections: state and band are combined into one preamp type, and a preamp type is
 * split back into state and band.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;
using Agilent.SA.Types;
using Agilent.SA.Measurements;
using FrequencyScanMS9000Meas;
using Agilent.SA.Utils;



namespace Agilent.SA.Measurements.FrequencyScan
{
  public partial class ScanTableSetupControl2 : ResultControl
  {

    /// <summary>
    /// Mirrors an attenuation parameter change into the textbox of the same range, moving keyboard
    /// focus to that box only when the changed element is the one the active function has selected.
    /// </summary>
    void RangeAtten_ValueChanged(object sender, EventArgs e)
    {
        // The sender is captured by the delegate and turned into an index only when the delegate
        // runs, so every control write below happens inside the invoked delegate.
        ControlsHelper.SafeBeginInvoke(
                this,
                delegate
                {
                    // Indexes are zero-based, so index 5 belongs to the R6 controls and index 9 to
                    // the R10 controls. Any index outside 5 to 9 matches none of the branches
                    // below, and the handler then changes nothing.
                    int index = m_rangeAtten.FindIndex(sender);


                    if (index == 5)
                    {
                        // Focus moves only when the active function's selected object is this same
                        // element, so a value change on a range the user is not editing leaves
                        // focus where it is.
                        if (parentView.ActiveFunction.SelectedObject == m_rangeAtten[5])
                        {
                            // currentControl is recorded before Focus is called, so it already
                            // names the box that is about to take focus.
                            currentControl = m_R6AttenTxtBox;
                            m_R6AttenTxtBox.Focus();
                        }
                        // The text is rewritten on every change of this element, whether or not it
                        // is selected, using NumericStringFormatter.DoubleToFrequencyString on the
                        // parameter's double value.
                        m_R6AttenTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeAtten[5].Value);
                    }

                    if (index == 6)
                    {
                        if (parentView.ActiveFunction.SelectedObject == m_rangeAtten[6])
                        {
                            currentControl = m_R7AttenTxtBox;
                            m_R7AttenTxtBox.Focus();
                        }
                        m_R7AttenTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeAtten[6].Value);
                    }

                    if (index == 7)
                    {
                        if (parentView.ActiveFunction.SelectedObject == m_rangeAtten[7])
                        {
                            currentControl = m_R8AttenTxtBox;
                            m_R8AttenTxtBox.Focus();
                        }
                        m_R8AttenTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeAtten[7].Value);
                    }

                    if (index == 8)
                    {
                        if (parentView.ActiveFunction.SelectedObject == m_rangeAtten[8])
                        {
                            currentControl = m_R9AttenTxtBox;
                            m_R9AttenTxtBox.Focus();
                        }
                        m_R9AttenTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeAtten[8].Value);
                    }

                    if (index == 9)
                    {
                        if (parentView.ActiveFunction.SelectedObject == m_rangeAtten[9])
                        {
                            currentControl = m_R10AttenTxtBox;
                            m_R10AttenTxtBox.Focus();
                        }
                        m_R10AttenTxtBox.Text = NumericStringFormatter.DoubleToFrequencyString(m_rangeAtten[9].Value);
                    }

                });
        
    }



    /// <summary>
    /// Copies a range's on/off boolean into that range's enable checkbox. As in the other handlers,
    /// this only happens for indexes 5 to 9.
    /// </summary>
    private void RangeState_ValueChanged(object sender, EventArgs e)
    {
        ControlsHelper.SafeBeginInvoke(
                this,
                delegate
                {                    
                    int index = m_rangeState.FindIndex(sender);


                    if (index == 5)
                    {
                        // The checkbox is set from the collection, so the parameter value is the
                        // source of truth for the displayed state.
                        m_Range6ChkBox.Checked = m_rangeState[5].Value;                        
                    }

                    if (index == 6)
                    {
                        m_Range7ChkBox.Checked = m_rangeState[6].Value;
                    }

                    if (index == 7)
                    {
                        m_Range8ChkBox.Checked = m_rangeState[7].Value;
                    }

                    if (index == 8)
                    {
                        m_Range9ChkBox.Checked = m_rangeState[8].Value;
                    }

                    if (index == 9)
                    {
                        m_Range10ChkBox.Checked = m_rangeState[9].Value;
                    }
                                    
                });

    }


    /// <summary>
    /// Shows each range's RBW auto/manual boolean as the checked state of its RBW Auto checkbox.
    /// </summary>
    void RangeRBWMode_ValueChanged(object sender, EventArgs e)
    {
        ControlsHelper.SafeBeginInvoke(
                this,
                delegate
                {
                    // As with every handler here, the same sender object must be an element of
                    // m_rangeRBWMode for FindIndex to return one of the handled positions.
                    int index = m_rangeRBWMode.FindIndex(sender);

                    if (index == 5)
                    {
                        m_R6RBWAutoChkBox.Checked = m_rangeRBWMode[5].Value;
                    }

                    if (index == 6)
                    {
                        m_R7RBWAutoChkBox.Checked = m_rangeRBWMode[6].Value;
                    }

                    if (index == 7)
                    {
                        m_R8RBWAutoChkBox.Checked = m_rangeRBWMode[7].Value;
                    }

                    if (index == 8)
                    {
                        m_R9RBWAutoChkBox.Checked = m_rangeRBWMode[8].Value;
                    }

                    if (index == 9)
                    {
                        m_R10RBWAutoChkBox.Checked = m_rangeRBWMode[9].Value;
                    }   
                        
                });

    }

    /// <summary>
    /// Shows each range's step auto/manual boolean as the checked state of its Step Auto checkbox.
    /// </summary>
    void RangeStepMode_ValueChanged(object sender, EventArgs e)
    {
        ControlsHelper.SafeBeginInvoke(
                this,
                delegate
                {
                    int index = m_rangeStepMode.FindIndex(sender);


                    if (index == 5)
                    {
                        m_R6StepAutoChkBox.Checked = m_rangeStepMode[5].Value;
                    }

                    if (index == 6)
                    {
                        m_R7StepAutoChkBox.Checked = m_rangeStepMode[6].Value;
                    }

                    if (index == 7)
                    {
                        m_R8StepAutoChkBox.Checked = m_rangeStepMode[7].Value;
                    }

                    if (index == 8)
                    {
                        m_R9StepAutoChkBox.Checked = m_rangeStepMode[8].Value;
                    }

                    if (index == 9)
                    {
                        m_R10StepAutoChkBox.Checked = m_rangeStepMode[9].Value;
                    }
                        
                });
    }



    /// <summary>
    /// Shows each range's scan points auto/manual boolean as the checked state of its Scan Points
    /// Auto checkbox.
    /// </summary>
    void RangeScanPointsMode_ValueChanged(object sender, EventArgs e)
    {
        ControlsHelper.SafeBeginInvoke(
                this,
                delegate
                {
                    int index = m_rangeScanPointsMode.FindIndex(sender);

                    if (index == 5)
                    {
                        m_R6ScanPointsAutoChkBox.Checked = m_rangeScanPointsMode[5].Value;
                    }

                    if (index == 6)
                    {
                        m_R7ScanPointsAutoChkBox.Checked = m_rangeScanPointsMode[6].Value;
                    }

                    if (index == 7)
                    {
                        m_R8ScanPointsAutoChkBox.Checked = m_rangeScanPointsMode[7].Value;
                    }

                    if (index == 8)
                    {
                        m_R9ScanPointsAutoChkBox.Checked = m_rangeScanPointsMode[8].Value;
                    }

                    if (index == 9)
                    {
                        m_R10ScanPointsAutoChkBox.Checked = m_rangeScanPointsMode[9].Value;
                    }
                        
                });
    }

    /// <summary>
    /// Shows each range's scan time auto/manual boolean as the checked state of its Scan Time Auto
    /// checkbox.
    /// </summary>
    void RangeScanTimeMode_ValueChanged(object sender, EventArgs e)
    {
        ControlsHelper.SafeBeginInvoke(
                this,
                delegate
                {
                    int index = m_rangeScanTimeMode.FindIndex(sender);


                    if (index == 5)
                    {
                        m_R6ScanTimeAutoChkBox.Checked = m_rangeScanTimeMode[5].Value;
                    }

                    if (index == 6)
                    {
                        m_R7ScanTimeAutoChkBox.Checked = m_rangeScanTimeMode[6].Value;
                    }

                    if (index == 7)
                    {
                        m_R8ScanTimeAutoChkBox.Checked = m_rangeScanTimeMode[7].Value;
                    }

                    if (index == 8)
                    {
                        m_R9ScanTimeAutoChkBox.Checked = m_rangeScanTimeMode[8].Value;
                    }

                    if (index == 9)
                    {
                        m_R10ScanTimeAutoChkBox.Checked = m_rangeScanTimeMode[9].Value;
                    }
                        
                });
    }

    /// <summary>
    /// Shows each range's measure time auto/manual boolean as the checked state of its Meas Time
    /// Auto checkbox.
    /// </summary>
    void RangeMeasTimeMode_ValueChanged(object sender, EventArgs e)
    {
        ControlsHelper.SafeBeginInvoke(
                this,
                delegate
                {
                    int index = m_rangeMeasTimeMode.FindIndex(sender);

                    
                    if (index == 5)
                    {
                        m_R6MeasTimeAutoChkBox.Checked = m_rangeMeasTimeMode[5].Value;
                    }

                    if (index == 6)
                    {
                        m_R7MeasTimeAutoChkBox.Checked = m_rangeMeasTimeMode[6].Value;
                    }

                    if (index == 7)
                    {
                        m_R8MeasTimeAutoChkBox.Checked = m_rangeMeasTimeMode[7].Value;
                    }

                    if (index == 8)
                    {
                        m_R9MeasTimeAutoChkBox.Checked = m_rangeMeasTimeMode[8].Value;
                    }

                    if (index == 9)
                    {
                        m_R10MeasTimeAutoChkBox.Checked = m_rangeMeasTimeMode[9].Value;
                    }
                        
                });
    }



    /// <summary>
    /// Selects the combo box item that matches the range's autorange value.
    /// </summary>
    private void RangeAutorange_ValueChanged(object sender, EventArgs e)
    {
        ControlsHelper.SafeBeginInvoke(
                this,
                delegate
                {
                    int index = m_rangeAutorange.FindIndex(sender);


                    if (index == 5)
                    {
                        // SelectedItem is matched against the combo box's Items by equality, so
                        // the list must hold an item equal to the parameter value for a selection
                        // to be shown.
                        m_R6AutorangeComboBox.SelectedItem = m_rangeAutorange[5].Value;
                    }

                    if (index == 6)
                    {
                        m_R7AutorangeComboBox.SelectedItem = m_rangeAutorange[6].Value;
                    }

                    if (index == 7)
                    {
                        m_R8AutorangeComboBox.SelectedItem = m_rangeAutorange[7].Value;
                    }

                    if (index == 8)
                    {
                        m_R9AutorangeComboBox.SelectedItem = m_rangeAutorange[8].Value;
                    }

                    if (index == 9)
                    {
                        m_R10AutorangeComboBox.SelectedItem = m_rangeAutorange[9].Value;
                    }
                        
                });    
    }



    /// <summary>
    /// Selects the combo box item that matches the range's auto preamp value, using the same
    /// equality matching against Items as the autorange handler.
    /// </summary>
    private void RangeAutoPreamp_ValueChanged(object sender, EventArgs e)
    {
        ControlsHelper.SafeBeginInvoke(
                this,
                delegate
                {
                    int index = m_rangeAutoPreamp.FindIndex(sender);

                    if (index == 5)
                    {
                        m_R6AutoPreampComboBox.SelectedItem = m_rangeAutoPreamp[5].Value;
                    }

                    if (index == 6)
                    {
                        m_R7AutoPreampComboBox.SelectedItem = m_rangeAutoPreamp[6].Value;
                    }

                    if (index == 7)
                    {
                        m_R8AutoPreampComboBox.SelectedItem = m_rangeAutoPreamp[7].Value;
                    }

                    if (index == 8)
                    {
                        m_R9AutoPreampComboBox.SelectedItem = m_rangeAutoPreamp[8].Value;
                    }

                    if (index == 9)
                    {
                        m_R10AutoPreampComboBox.SelectedItem = m_rangeAutoPreamp[9].Value;
                    }
                        
                });  
        
    }




    /// <summary>
    /// Recomputes the combined internal preamp type for a range whenever its preamp on/off state
    /// changes. Unlike the display handlers, this runs for whatever index FindIndex returns, not
    /// only 5 to 9, and it updates no control directly.
    /// </summary>
    private void RangeIntPreampState_ValueChanged(object sender, EventArgs e)
    {
        ControlsHelper.SafeBeginInvoke(
                this,
                delegate
                {
                    int index = m_rangeIntPreampState.FindIndex(sender);
                    // The state is checked first, so when it is off the band is ignored. For
                    // example, state false with band Low still gives Off.
                    if(m_rangeIntPreampState[index].Value == false)
                    {
                        // The result goes into m_rangeIntPreamp at the same index, the collection
                        // whose own handler splits the type back into state and band and updates
                        // the R6 to R10 combo boxes.
                        m_rangeIntPreamp[index].Value = PreampType.Off; 
                    }
                    else
                    {
                        // Only PreampBand.Low maps to PreampType.Low, and every other band value
                        // maps to Full. For example, state true with band Low gives Low, and state
                        // true with band High gives Full.
                        if ((Agilent.SA.Types.PreampBand)m_rangeIntPreampBand[index].Value == Agilent.SA.Types.PreampBand.Low)
                            m_rangeIntPreamp[index].Value = PreampType.Low;
                        else
                            m_rangeIntPreamp[index].Value = PreampType.Full;
                    }

                });
   
    }



    /// <summary>
    /// Applies the same state-and-band mapping as RangeIntPreampState_ValueChanged, but is
    /// triggered by a band change. Because of this, a change to either input produces the same
    /// combined type.
    /// </summary>
    private void RangeIntPreampBand_ValueChanged(object sender, EventArgs e)
    {
        ControlsHelper.SafeBeginInvoke(
                this,
                delegate
                {
                    int index = m_rangeIntPreampBand.FindIndex(sender);

                    // With the state off, changing the band still leaves the type at Off, so the
                    // new band only takes effect once the state is turned on.
                    if (m_rangeIntPreampState[index].Value == false)
                    {
                        m_rangeIntPreamp[index].Value = PreampType.Off;
                    }
                    else
                    {
                        // The band value is cast to PreampBand before the comparison, and only Low
                        // yields Low; every other band yields Full.
                        if ((Agilent.SA.Types.PreampBand)m_rangeIntPreampBand[index].Value == Agilent.SA.Types.PreampBand.Low)
                            m_rangeIntPreamp[index].Value = PreampType.Low;
                        else
                            m_rangeIntPreamp[index].Value = PreampType.Full;
                    }
                        
                });
   
    }



    /// <summary>
    /// Selects the combo box item that matches the range's RF input value, for ranges at indexes 5
    /// to 9 only.
    /// </summary>
    private void RangeRFInput_ValueChanged(object sender, EventArgs e)
    {
        ControlsHelper.SafeBeginInvoke(
                this,
                delegate
                {
                    int index = m_rangeRFInput.FindIndex(sender);

                    if (index == 5)
                    {
                        m_R6InputComboBox.SelectedItem = m_rangeRFInput[5].Value;
                    }

                    if (index == 6)
                    {
                        m_R7InputComboBox.SelectedItem = m_rangeRFInput[6].Value;
                    }

                    if (index == 7)
                    {
                        m_R8InputComboBox.SelectedItem = m_rangeRFInput[7].Value;
                    }

                    if (index == 8)
                    {
                        m_R9InputComboBox.SelectedItem = m_rangeRFInput[8].Value;
                    }

                    if (index == 9)
                    {
                        m_R10InputComboBox.SelectedItem = m_rangeRFInput[9].Value;
                    }
                        
                });
    }

    /// <summary>
    /// Splits a combined internal preamp type back into its state and band, then shows the type in
    /// the range's combo box. The split and the join in the state and band handlers agree. For
    /// example, Full sets state true and band High, and true with High maps back to Full. Low sets
    /// true and Low, which maps back to Low.
    /// </summary>
    private void RangeIntPreamp_ValueChanged(object sender, EventArgs e)
    {
        ControlsHelper.SafeBeginInvoke(
                this,
                delegate
                {
                    int index = m_rangeIntPreamp.FindIndex(sender);

                    // The value is cast to PreampType, and Off is tested first, then Low; every
                    // other type falls to the final branch.
                    if (  (PreampType)m_rangeIntPreamp[index].Value == PreampType.Off)
                    {
                        // For Off, only the state is cleared and the band keeps its previous
                        // value. Turning the state back on therefore gives Low or Full again,
                        // depending on that kept band.
                        m_rangeIntPreampState[index].Value = false;
                    }
                    else if ((PreampType)m_rangeIntPreamp[index].Value == PreampType.Low)
                    {
                        m_rangeIntPreampState[index].Value = true;
                        m_rangeIntPreampBand[index].Value = Agilent.SA.Types.PreampBand.Low;
                    }
                    else
                    {
                        // Any type that is neither Off nor Low sets the band to High, which the
                        // join maps back to Full.
                        m_rangeIntPreampState[index].Value = true;
                        m_rangeIntPreampBand[index].Value = Agilent.SA.Types.PreampBand.High;
                    }



                    // The combo box is updated after state and band have been written, and only
                    // for indexes 5 to 9. The state and band split above runs for every index.
                    if (index == 5)
                    {
                        m_R6IntpreampComboBox.SelectedItem = m_rangeIntPreamp[5].Value;
                    }

                    if (index == 6)
                    {
                        m_R7IntpreampComboBox.SelectedItem = m_rangeIntPreamp[6].Value;
                    }

                    if (index == 7)
                    {
                        m_R8IntpreampComboBox.SelectedItem = m_rangeIntPreamp[7].Value;
                    }

                    if (index == 8)
                    {
                        m_R9IntpreampComboBox.SelectedItem = m_rangeIntPreamp[8].Value;
                    }

                    if (index == 9)
                    {
                        m_R10IntpreampComboBox.SelectedItem = m_rangeIntPreamp[9].Value;
                    }
                        
                });
   
    }

  }
}
