/*
 * Keeps the per-range setup controls for ranges 6 to 10 of the scan table in line with the scan
 * type, the step/time control mode and the measurement run state, by setting each control's
 * Enabled flag and, for two auto check box groups, its Visible flag. OnLoad switches the autorange
 * and auto-preamp combo boxes to the extended combo-box UI. ScanType_ValueChanged decides which
 * step, scan-point, scan-time, measurement-time and bandwidth controls can be edited for the
 * chosen scan type. MeasRunning_ValueChanged locks or unlocks the whole grid through
 * EnableAllKeys, whose enable path recomputes the same per-type rules from m_scanType and
 * m_stepTimeCtrl but never changes visibility. Both handlers do their work inside a delegate given
 * to ControlsHelper.SafeBeginInvoke and read the state values when that delegate runs.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.DataStructures;
using Agilent.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.UI.Graphics;
using Agilent.SA.UI.Utils;
using Agilent.SA.UI.Windows;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public partial class ScanTableSetupControl2 : ResultControl
    {  
        /// <summary>
        /// Runs the base load handling first, then sends CB_SETEXTENDEDUI with true to ten combo
        /// boxes. This selects the Win32 extended combo-box UI, in which the Down arrow key opens
        /// the list instead of stepping through items. Reading Handle creates the window handle if
        /// it does not exist yet, and the message needs that handle.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SendMessage(m_R6AutorangeComboBox.Handle, CB_SETEXTENDEDUI, true);
            SendMessage(m_R7AutorangeComboBox.Handle, CB_SETEXTENDEDUI, true);
            SendMessage(m_R8AutorangeComboBox.Handle, CB_SETEXTENDEDUI, true);
            SendMessage(m_R9AutorangeComboBox.Handle, CB_SETEXTENDEDUI, true);                       
            SendMessage(m_R10AutorangeComboBox.Handle, CB_SETEXTENDEDUI, true);
            // The auto-preamp combo boxes get the same extended UI as the autorange ones.
            // MeasRunning_ValueChanged and EnableAllKeys later enable and disable both sets
            // together.
            SendMessage(m_R6AutoPreampComboBox.Handle, CB_SETEXTENDEDUI, true);
            SendMessage(m_R7AutoPreampComboBox.Handle, CB_SETEXTENDEDUI, true);
            SendMessage(m_R8AutoPreampComboBox.Handle, CB_SETEXTENDEDUI, true);
            SendMessage(m_R9AutoPreampComboBox.Handle, CB_SETEXTENDEDUI, true);
            SendMessage(m_R10AutoPreampComboBox.Handle, CB_SETEXTENDEDUI, true);
        }

        /// <summary>
        /// Handles a change of m_scanType with three cases: SAexternal, PrePostSel and every other
        /// scan type. In each case some groups are fixed by the scan type and the rest follow
        /// m_stepTimeCtrl. None is the value that can open the step and measurement-time entries,
        /// and Time is the value that can open the scan-point and scan-time entries. If
        /// m_stepTimeCtrl is neither None nor Time, all of those mode-dependent groups end up
        /// disabled. The run state is not consulted here.
        /// </summary>
        private void ScanType_ValueChanged(object sender, EventArgs e)
        {
            // The fields are read inside the delegate, not when the event fires, so the outcome
            // reflects m_scanType and m_stepTimeCtrl at the moment the delegate runs.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                // For SAexternal, the step, scan-point, scan-time, PPRBW and LogP controls are all
                // disabled whatever m_stepTimeCtrl holds. Only the measurement-time pair can stay
                // editable.
                if ((ScanType)m_scanType.Value == ScanType.SAexternal)
                {
                    // EnableAllKeys applies the same SAexternal exclusion to the step controls, so
                    // unlocking after a run does not reopen them.
                    m_R6StepAutoChkBox.Enabled = false;
                    m_R7StepAutoChkBox.Enabled = false;
                    m_R8StepAutoChkBox.Enabled = false;
                    m_R9StepAutoChkBox.Enabled = false;
                    m_R10StepAutoChkBox.Enabled = false;
                  
                    m_R6StepTxtBox.Enabled = false;
                    m_R7StepTxtBox.Enabled = false;
                    m_R8StepTxtBox.Enabled = false;
                    m_R9StepTxtBox.Enabled = false;
                    m_R10StepTxtBox.Enabled = false;

                    m_R6ScanPointsAutoChkBox.Enabled = false;
                    m_R7ScanPointsAutoChkBox.Enabled = false;
                    m_R8ScanPointsAutoChkBox.Enabled = false;
                    m_R9ScanPointsAutoChkBox.Enabled = false;
                    m_R10ScanPointsAutoChkBox.Enabled = false;

                    m_R6ScanPointsTxtBox.Enabled = false;
                    m_R7ScanPointsTxtBox.Enabled = false;
                    m_R8ScanPointsTxtBox.Enabled = false;
                    m_R9ScanPointsTxtBox.Enabled = false;
                    m_R10ScanPointsTxtBox.Enabled = false;

                    m_R6ScanTimeAutoChkBox.Enabled = false;
                    m_R7ScanTimeAutoChkBox.Enabled = false;
                    m_R8ScanTimeAutoChkBox.Enabled = false;
                    m_R9ScanTimeAutoChkBox.Enabled = false;
                    m_R10ScanTimeAutoChkBox.Enabled = false;

                    m_R6ScanTimeTxtBox.Enabled = false;
                    m_R7ScanTimeTxtBox.Enabled = false;
                    m_R8ScanTimeTxtBox.Enabled = false;
                    m_R9ScanTimeTxtBox.Enabled = false;
                    m_R10ScanTimeTxtBox.Enabled = false;

                    // SAexternal offers neither bandwidth choice. The other two branches turn
                    // PPRBW back on when the scan type changes away from SAexternal.
                    m_R6PPRBWRdBtn.Enabled = false;
                    m_R7PPRBWRdBtn.Enabled = false;
                    m_R8PPRBWRdBtn.Enabled = false;
                    m_R9PPRBWRdBtn.Enabled = false;
                    m_R10PPRBWRdBtn.Enabled = false;
                    m_R6PPRBWTxtBox.Enabled = false;
                    m_R7PPRBWTxtBox.Enabled = false;
                    m_R8PPRBWTxtBox.Enabled = false;
                    m_R9PPRBWTxtBox.Enabled = false;
                    m_R10PPRBWTxtBox.Enabled = false;

                    m_R6LogPRdBtn.Enabled = false;
                    m_R7LogPRdBtn.Enabled = false;
                    m_R8LogPRdBtn.Enabled = false;
                    m_R9LogPRdBtn.Enabled = false;
                    m_R10LogPRdBtn.Enabled = false;
                    m_R6LogPTxtBox.Enabled = false;
                    m_R7LogPTxtBox.Enabled = false;
                    m_R8LogPTxtBox.Enabled = false;
                    m_R9LogPTxtBox.Enabled = false;
                    m_R10LogPTxtBox.Enabled = false;

                    // Both auto check box groups are made visible again because the PrePostSel
                    // branch hides them. Without this they would stay hidden after a switch from
                    // PrePostSel to SAexternal. The scan-time auto boxes become visible but stay
                    // disabled.
                    m_R6MeasTimeAutoChkBox.Visible = true;
                    m_R7MeasTimeAutoChkBox.Visible = true;
                    m_R8MeasTimeAutoChkBox.Visible = true;
                    m_R9MeasTimeAutoChkBox.Visible = true;
                    m_R10MeasTimeAutoChkBox.Visible = true;
                    
                    m_R6ScanTimeAutoChkBox.Visible = true;
                    m_R7ScanTimeAutoChkBox.Visible = true;
                    m_R8ScanTimeAutoChkBox.Visible = true;
                    m_R9ScanTimeAutoChkBox.Visible = true;
                    m_R10ScanTimeAutoChkBox.Visible = true;

                    // Measurement time is editable only in None mode. For example, with Time
                    // selected manualTime is false, and all ten measurement-time controls end up
                    // disabled.
                    bool manualTime;
                    manualTime = (StepTimeControl)m_stepTimeCtrl.Value == StepTimeControl.None;
                    m_R6MeasTimeAutoChkBox.Enabled = manualTime;
                    m_R7MeasTimeAutoChkBox.Enabled = manualTime;
                    m_R8MeasTimeAutoChkBox.Enabled = manualTime;
                    m_R9MeasTimeAutoChkBox.Enabled = manualTime;
                    m_R10MeasTimeAutoChkBox.Enabled = manualTime;                 

                    m_R6MeasTimeTxtBox.Enabled = manualTime;
                    m_R7MeasTimeTxtBox.Enabled = manualTime;
                    m_R8MeasTimeTxtBox.Enabled = manualTime;
                    m_R9MeasTimeTxtBox.Enabled = manualTime;
                    m_R10MeasTimeTxtBox.Enabled = manualTime;
                }
                else
                {
                    // Each branch below assigns both flags, but ties them to different
                    // StepTimeControl values. In the PrePostSel branch manualPoints tests None and
                    // manualTime tests Time; in the other branch it is the reverse.
                    bool manualPoints, manualTime;
                    // For PrePostSel, both the PPRBW and LogP bandwidth choices are offered. The
                    // measurement-time and scan-time auto check boxes are disabled and hidden, so
                    // only the text boxes of those groups can be edited.
                    if ((ScanType)m_scanType.Value == ScanType.PrePostSel)
                    {
                        m_R6PPRBWRdBtn.Enabled = true;
                        m_R7PPRBWRdBtn.Enabled = true;
                        m_R8PPRBWRdBtn.Enabled = true;
                        m_R9PPRBWRdBtn.Enabled = true;
                        m_R10PPRBWRdBtn.Enabled = true;
                        m_R6PPRBWTxtBox.Enabled = true;
                        m_R7PPRBWTxtBox.Enabled = true;
                        m_R8PPRBWTxtBox.Enabled = true;
                        m_R9PPRBWTxtBox.Enabled = true;
                        m_R10PPRBWTxtBox.Enabled = true;

                        m_R6LogPRdBtn.Enabled = true;
                        m_R7LogPRdBtn.Enabled = true;
                        m_R8LogPRdBtn.Enabled = true;
                        m_R9LogPRdBtn.Enabled = true;
                        m_R10LogPRdBtn.Enabled = true;
                        m_R6LogPTxtBox.Enabled = true;
                        m_R7LogPTxtBox.Enabled = true;
                        m_R8LogPTxtBox.Enabled = true;
                        m_R9LogPTxtBox.Enabled = true;
                        m_R10LogPTxtBox.Enabled = true;

                        m_R6MeasTimeAutoChkBox.Enabled = false;
                        m_R7MeasTimeAutoChkBox.Enabled = false;
                        m_R8MeasTimeAutoChkBox.Enabled = false;
                        m_R9MeasTimeAutoChkBox.Enabled = false;
                        m_R10MeasTimeAutoChkBox.Enabled = false;

                        m_R6ScanTimeAutoChkBox.Enabled = false;
                        m_R7ScanTimeAutoChkBox.Enabled = false;
                        m_R8ScanTimeAutoChkBox.Enabled = false;
                        m_R9ScanTimeAutoChkBox.Enabled = false;
                        m_R10ScanTimeAutoChkBox.Enabled = false;

                        m_R6MeasTimeAutoChkBox.Visible = false;
                        m_R7MeasTimeAutoChkBox.Visible = false;
                        m_R8MeasTimeAutoChkBox.Visible = false;
                        m_R9MeasTimeAutoChkBox.Visible = false;
                        m_R10MeasTimeAutoChkBox.Visible = false;

                        m_R6ScanTimeAutoChkBox.Visible = false;
                        m_R7ScanTimeAutoChkBox.Visible = false;
                        m_R8ScanTimeAutoChkBox.Visible = false;
                        m_R9ScanTimeAutoChkBox.Visible = false;
                        m_R10ScanTimeAutoChkBox.Visible = false;


                        // In None mode the step pair and the measurement-time text box open. For
                        // example, None gives manualPoints true and manualTime false, so step and
                        // measurement-time text are editable while scan points and scan time stay
                        // locked.
                        manualPoints = (StepTimeControl)m_stepTimeCtrl.Value == StepTimeControl.None;
                        m_R6StepAutoChkBox.Enabled = manualPoints;
                        m_R7StepAutoChkBox.Enabled = manualPoints;
                        m_R8StepAutoChkBox.Enabled = manualPoints;
                        m_R9StepAutoChkBox.Enabled = manualPoints;
                        m_R10StepAutoChkBox.Enabled = manualPoints;
                        m_R6StepTxtBox.Enabled = manualPoints;
                        m_R7StepTxtBox.Enabled = manualPoints;
                        m_R8StepTxtBox.Enabled = manualPoints;
                        m_R9StepTxtBox.Enabled = manualPoints;
                        m_R10StepTxtBox.Enabled = manualPoints;

                        m_R6MeasTimeTxtBox.Enabled = manualPoints;
                        m_R7MeasTimeTxtBox.Enabled = manualPoints;
                        m_R8MeasTimeTxtBox.Enabled = manualPoints;
                        m_R9MeasTimeTxtBox.Enabled = manualPoints;
                        m_R10MeasTimeTxtBox.Enabled = manualPoints;

                        // In Time mode the scan-point pair and the scan-time text box open
                        // instead. The scan-time auto check box is not set here because this
                        // branch keeps it hidden and disabled.
                        manualTime = (StepTimeControl)m_stepTimeCtrl.Value == StepTimeControl.Time;
                        m_R6ScanPointsAutoChkBox.Enabled = manualTime;
                        m_R7ScanPointsAutoChkBox.Enabled = manualTime;
                        m_R8ScanPointsAutoChkBox.Enabled = manualTime;
                        m_R9ScanPointsAutoChkBox.Enabled = manualTime;
                        m_R10ScanPointsAutoChkBox.Enabled = manualTime;
                        m_R6ScanPointsTxtBox.Enabled = manualTime;
                        m_R7ScanPointsTxtBox.Enabled = manualTime;
                        m_R8ScanPointsTxtBox.Enabled = manualTime;
                        m_R9ScanPointsTxtBox.Enabled = manualTime;
                        m_R10ScanPointsTxtBox.Enabled = manualTime;
                     
                        m_R6ScanTimeTxtBox.Enabled = manualTime;
                        m_R7ScanTimeTxtBox.Enabled = manualTime;
                        m_R8ScanTimeTxtBox.Enabled = manualTime;
                        m_R9ScanTimeTxtBox.Enabled = manualTime;
                        m_R10ScanTimeTxtBox.Enabled = manualTime;
                    }
                    else
                    {
                        // For every other scan type, PPRBW is offered but LogP is not. Both auto
                        // check box groups are shown again, undoing a possible hide from the
                        // PrePostSel branch.
                        m_R6PPRBWRdBtn.Enabled = true;
                        m_R7PPRBWRdBtn.Enabled = true;
                        m_R8PPRBWRdBtn.Enabled = true;
                        m_R9PPRBWRdBtn.Enabled = true;
                        m_R10PPRBWRdBtn.Enabled = true;
                        m_R6PPRBWTxtBox.Enabled = true;
                        m_R7PPRBWTxtBox.Enabled = true;
                        m_R8PPRBWTxtBox.Enabled = true;
                        m_R9PPRBWTxtBox.Enabled = true;
                        m_R10PPRBWTxtBox.Enabled = true;

                        // LogP is enabled only under PrePostSel, so these scan types lock both its
                        // radio buttons and its text boxes.
                        m_R6LogPRdBtn.Enabled = false;
                        m_R7LogPRdBtn.Enabled = false;
                        m_R8LogPRdBtn.Enabled = false;
                        m_R9LogPRdBtn.Enabled = false;
                        m_R10LogPRdBtn.Enabled = false;
                        m_R6LogPTxtBox.Enabled = false;
                        m_R7LogPTxtBox.Enabled = false;
                        m_R8LogPTxtBox.Enabled = false;
                        m_R9LogPTxtBox.Enabled = false;
                        m_R10LogPTxtBox.Enabled = false;

                        m_R6MeasTimeAutoChkBox.Visible = true;
                        m_R7MeasTimeAutoChkBox.Visible = true;
                        m_R8MeasTimeAutoChkBox.Visible = true;
                        m_R9MeasTimeAutoChkBox.Visible = true;
                        m_R10MeasTimeAutoChkBox.Visible = true;

                        m_R6ScanTimeAutoChkBox.Visible = true;
                        m_R7ScanTimeAutoChkBox.Visible = true;
                        m_R8ScanTimeAutoChkBox.Visible = true;
                        m_R9ScanTimeAutoChkBox.Visible = true;
                        m_R10ScanTimeAutoChkBox.Visible = true;

                        // None mode opens the measurement-time auto and text controls and the step
                        // pair together.
                        manualTime = (StepTimeControl)m_stepTimeCtrl.Value == StepTimeControl.None;
                        m_R6MeasTimeAutoChkBox.Enabled = manualTime;
                        m_R7MeasTimeAutoChkBox.Enabled = manualTime;
                        m_R8MeasTimeAutoChkBox.Enabled = manualTime;
                        m_R9MeasTimeAutoChkBox.Enabled = manualTime;
                        m_R10MeasTimeAutoChkBox.Enabled = manualTime;

                        m_R6MeasTimeTxtBox.Enabled = manualTime;
                        m_R7MeasTimeTxtBox.Enabled = manualTime;
                        m_R8MeasTimeTxtBox.Enabled = manualTime;
                        m_R9MeasTimeTxtBox.Enabled = manualTime;
                        m_R10MeasTimeTxtBox.Enabled = manualTime;

                        m_R6StepAutoChkBox.Enabled = manualTime;
                        m_R7StepAutoChkBox.Enabled = manualTime;
                        m_R8StepAutoChkBox.Enabled = manualTime;
                        m_R9StepAutoChkBox.Enabled = manualTime;
                        m_R10StepAutoChkBox.Enabled = manualTime;
                        m_R6StepTxtBox.Enabled = manualTime;
                        m_R7StepTxtBox.Enabled = manualTime;
                        m_R8StepTxtBox.Enabled = manualTime;
                        m_R9StepTxtBox.Enabled = manualTime;
                        m_R10StepTxtBox.Enabled = manualTime;

                        // Time mode opens the scan-time pair and the scan-point pair. For example,
                        // Time gives manualTime false and manualPoints true, so the twenty
                        // measurement-time and step controls are locked and the twenty scan-time
                        // and scan-point controls are editable.
                        manualPoints = (StepTimeControl)m_stepTimeCtrl.Value == StepTimeControl.Time;
                        m_R6ScanTimeAutoChkBox.Enabled = manualPoints;
                        m_R7ScanTimeAutoChkBox.Enabled = manualPoints;
                        m_R8ScanTimeAutoChkBox.Enabled = manualPoints;
                        m_R9ScanTimeAutoChkBox.Enabled = manualPoints;
                        m_R10ScanTimeAutoChkBox.Enabled = manualPoints;
                        m_R6ScanTimeTxtBox.Enabled = manualPoints;
                        m_R7ScanTimeTxtBox.Enabled = manualPoints;
                        m_R8ScanTimeTxtBox.Enabled = manualPoints;
                        m_R9ScanTimeTxtBox.Enabled = manualPoints;
                        m_R10ScanTimeTxtBox.Enabled = manualPoints;

                        m_R6ScanPointsAutoChkBox.Enabled = manualPoints;
                        m_R7ScanPointsAutoChkBox.Enabled = manualPoints;
                        m_R8ScanPointsAutoChkBox.Enabled = manualPoints;
                        m_R9ScanPointsAutoChkBox.Enabled = manualPoints;
                        m_R10ScanPointsAutoChkBox.Enabled = manualPoints;
                        m_R6ScanPointsTxtBox.Enabled = manualPoints;
                        m_R7ScanPointsTxtBox.Enabled = manualPoints;
                        m_R8ScanPointsTxtBox.Enabled = manualPoints;
                        m_R9ScanPointsTxtBox.Enabled = manualPoints;
                        m_R10ScanPointsTxtBox.Enabled = manualPoints;
                    }                    
                }
            }));
        }

        /// <summary>
        /// Handles a run-state change by choosing one of three outcomes, tested in order. The first
        /// needs m_rangeNumStateOn equal to 1, the Run scan sequence and m_isScanStopped false; it
        /// unlocks the grid but then relocks the autorange and auto-preamp combo boxes. Otherwise,
        /// if any of m_isScanStopped, m_isFMStopped or m_isRemeasStopped is false, the grid is
        /// locked. The grid is unlocked only when all three are true.
        /// </summary>
        private void MeasRunning_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                //Run Continuously. Disable controls that can change 
                //when the user span (up to FStop)      
                if (m_rangeNumStateOn.Value == 1 && (ScanSequence)m_scanSequence.Value == ScanSequence.Run && !m_isScanStopped.Value)
                {
                    // EnableAllKeys(true) sets the autorange and auto-preamp combo boxes enabled,
                    // so the ten assignments below must follow the call. Placed before it, they
                    // would be overwritten, and those combo boxes would stay editable in this
                    // state.
                    EnableAllKeys(true);
                    m_R6AutorangeComboBox.Enabled = false;
                    m_R7AutorangeComboBox.Enabled = false;
                    m_R8AutorangeComboBox.Enabled = false;
                    m_R9AutorangeComboBox.Enabled = false;                                      
                    m_R10AutorangeComboBox.Enabled = false;
                    m_R6AutoPreampComboBox.Enabled = false;
                    m_R7AutoPreampComboBox.Enabled = false;
                    m_R8AutoPreampComboBox.Enabled = false;
                    m_R9AutoPreampComboBox.Enabled = false;
                    m_R10AutoPreampComboBox.Enabled = false;

                }
                else if (!m_isScanStopped.Value || !m_isFMStopped.Value || !m_isRemeasStopped.Value)
                {
                    // Reached, for example, when m_rangeNumStateOn is not 1 and the scan is still
                    // running. It is also reached when the scan is stopped but m_isFMStopped or
                    // m_isRemeasStopped is false. All per-range controls then become read-only.
                    EnableAllKeys(false);
                }
                else
                {
                    // All three stopped flags are true here, so the grid is unlocked subject to
                    // the per-type rules inside EnableAllKeys.
                    EnableAllKeys(true);
                }                
            }));
        }
        

        /// <summary>
        /// Sets the Enabled state of every per-range control for ranges 6 to 10 from one switch.
        /// Controls with no mode dependence take enable directly: the range check boxes, start,
        /// stop, RBW and attenuation entries, and the three combo-box groups. The step,
        /// measurement-time, scan-point, scan-time, PPRBW and LogP controls open only when enable
        /// is true and m_scanType and m_stepTimeCtrl allow it. Passing false therefore locks
        /// everything, and passing true reproduces the enables set by ScanType_ValueChanged.
        /// </summary>
        private void EnableAllKeys(bool enable)
        {
            m_Range6ChkBox.Enabled = enable;
            m_Range7ChkBox.Enabled = enable;
            m_Range8ChkBox.Enabled = enable;
            m_Range9ChkBox.Enabled = enable;
            m_Range10ChkBox.Enabled = enable;
            
            m_R6StartTxtBox.Enabled = enable;            
            m_R7StartTxtBox.Enabled = enable;
            m_R8StartTxtBox.Enabled = enable;
            m_R9StartTxtBox.Enabled = enable;
            m_R10StartTxtBox.Enabled = enable;
            
            m_R6StopTxtBox.Enabled = enable;            
            m_R7StopTxtBox.Enabled = enable;
            m_R8StopTxtBox.Enabled = enable;
            m_R9StopTxtBox.Enabled = enable;
            m_R10StopTxtBox.Enabled = enable;           
            
            m_R6RBWAutoChkBox.Enabled = enable;
            m_R7RBWAutoChkBox.Enabled = enable;
            m_R8RBWAutoChkBox.Enabled = enable;
            m_R9RBWAutoChkBox.Enabled = enable;
            m_R10RBWAutoChkBox.Enabled = enable;


            m_R6RBWTxtBox.Enabled = enable;
            m_R7RBWTxtBox.Enabled = enable;
            m_R8RBWTxtBox.Enabled = enable;
            m_R9RBWTxtBox.Enabled = enable;
            m_R10RBWTxtBox.Enabled = enable;

            // The six flags start false so that a call with enable false disables every
            // mode-dependent control without reading m_scanType or m_stepTimeCtrl.
            bool enableStepValue = false;
            bool enableMeasTimeValue = false;
            bool enableMeasTimeAuto = false;
            bool enableScanPointAuto = false;
            bool enableScanTimeValue = false;
            bool enableScanTimeAuto = false;
            if (enable)
            {
                // Worked case, PrePostSel with Time: enableStepValue, enableMeasTimeValue and
                // enableMeasTimeAuto are false, enableScanPointAuto and enableScanTimeValue are
                // true, and enableScanTimeAuto is false. This matches the PrePostSel branch of
                // ScanType_ValueChanged.
                enableStepValue = (StepTimeControl)m_stepTimeCtrl.Value == StepTimeControl.None && (ScanType)m_scanType.Value != ScanType.SAexternal;
                // Measurement-time text depends on None mode alone, so it stays editable for
                // SAexternal as well.
                enableMeasTimeValue = (StepTimeControl)m_stepTimeCtrl.Value == StepTimeControl.None;
                enableMeasTimeAuto = (StepTimeControl)m_stepTimeCtrl.Value == StepTimeControl.None && (ScanType)m_scanType.Value != ScanType.PrePostSel;
                // One flag drives both the scan-point check box and its text box below.
                enableScanPointAuto = (StepTimeControl)m_stepTimeCtrl.Value == StepTimeControl.Time && (ScanType)m_scanType.Value != ScanType.SAexternal;                
                enableScanTimeValue = (StepTimeControl)m_stepTimeCtrl.Value == StepTimeControl.Time && (ScanType)m_scanType.Value != ScanType.SAexternal;
                // The scan time text box requires Time mode and a scan type other than SAexternal.
                // Its auto check box is also excluded for PrePostSel, where it is hidden.
                enableScanTimeAuto = (StepTimeControl)m_stepTimeCtrl.Value == StepTimeControl.Time && (ScanType)m_scanType.Value != ScanType.PrePostSel && (ScanType)m_scanType.Value != ScanType.SAexternal;
            }
            // The step check box and text box share one flag, as they do in ScanType_ValueChanged.
            m_R6StepAutoChkBox.Enabled = enableStepValue;
            m_R7StepAutoChkBox.Enabled = enableStepValue;
            m_R8StepAutoChkBox.Enabled = enableStepValue;
            m_R9StepAutoChkBox.Enabled = enableStepValue;
            m_R10StepAutoChkBox.Enabled = enableStepValue;
            m_R6StepTxtBox.Enabled = enableStepValue;
            m_R7StepTxtBox.Enabled = enableStepValue;
            m_R8StepTxtBox.Enabled = enableStepValue;
            m_R9StepTxtBox.Enabled = enableStepValue;
            m_R10StepTxtBox.Enabled = enableStepValue;

            m_R6MeasTimeAutoChkBox.Enabled = enableMeasTimeAuto;
            m_R7MeasTimeAutoChkBox.Enabled = enableMeasTimeAuto;
            m_R8MeasTimeAutoChkBox.Enabled = enableMeasTimeAuto;
            m_R9MeasTimeAutoChkBox.Enabled = enableMeasTimeAuto;
            m_R10MeasTimeAutoChkBox.Enabled = enableMeasTimeAuto;
         
            m_R6MeasTimeTxtBox.Enabled = enableMeasTimeValue;
            m_R7MeasTimeTxtBox.Enabled = enableMeasTimeValue;
            m_R8MeasTimeTxtBox.Enabled = enableMeasTimeValue;
            m_R9MeasTimeTxtBox.Enabled = enableMeasTimeValue;
            m_R10MeasTimeTxtBox.Enabled = enableMeasTimeValue;

            m_R6ScanPointsAutoChkBox.Enabled = enableScanPointAuto;
            m_R7ScanPointsAutoChkBox.Enabled = enableScanPointAuto;
            m_R8ScanPointsAutoChkBox.Enabled = enableScanPointAuto;
            m_R9ScanPointsAutoChkBox.Enabled = enableScanPointAuto;
            m_R10ScanPointsAutoChkBox.Enabled = enableScanPointAuto;
            m_R6ScanPointsTxtBox.Enabled = enableScanPointAuto;
            m_R7ScanPointsTxtBox.Enabled = enableScanPointAuto;
            m_R8ScanPointsTxtBox.Enabled = enableScanPointAuto;
            m_R9ScanPointsTxtBox.Enabled = enableScanPointAuto;
            m_R10ScanPointsTxtBox.Enabled = enableScanPointAuto;

            m_R6ScanTimeAutoChkBox.Enabled = enableScanTimeAuto;
            m_R7ScanTimeAutoChkBox.Enabled = enableScanTimeAuto;
            m_R8ScanTimeAutoChkBox.Enabled = enableScanTimeAuto;
            m_R9ScanTimeAutoChkBox.Enabled = enableScanTimeAuto;
            m_R10ScanTimeAutoChkBox.Enabled = enableScanTimeAuto;
            m_R6ScanTimeTxtBox.Enabled = enableScanTimeValue;
            m_R7ScanTimeTxtBox.Enabled = enableScanTimeValue;
            m_R8ScanTimeTxtBox.Enabled = enableScanTimeValue;
            m_R9ScanTimeTxtBox.Enabled = enableScanTimeValue;
            m_R10ScanTimeTxtBox.Enabled = enableScanTimeValue;            

            // These four groups follow enable directly. After an enable call,
            // MeasRunning_ValueChanged may still override the autorange and auto-preamp groups.
            m_R6AttenTxtBox.Enabled = enable;
            m_R7AttenTxtBox.Enabled = enable;
            m_R8AttenTxtBox.Enabled = enable;
            m_R9AttenTxtBox.Enabled = enable;
            m_R10AttenTxtBox.Enabled = enable;

            m_R6IntpreampComboBox.Enabled = enable;
            m_R7IntpreampComboBox.Enabled = enable;
            m_R8IntpreampComboBox.Enabled = enable;
            m_R9IntpreampComboBox.Enabled = enable;
            m_R10IntpreampComboBox.Enabled = enable;
                       
            m_R6AutorangeComboBox.Enabled = enable;
            m_R7AutorangeComboBox.Enabled = enable;
            m_R8AutorangeComboBox.Enabled = enable;
            m_R9AutorangeComboBox.Enabled = enable;
            m_R10AutorangeComboBox.Enabled = enable;
            m_R6AutoPreampComboBox.Enabled = enable;
            m_R7AutoPreampComboBox.Enabled = enable;
            m_R8AutoPreampComboBox.Enabled = enable;
            m_R9AutoPreampComboBox.Enabled = enable;
            m_R10AutoPreampComboBox.Enabled = enable;

            // PPRBW and LogP are set apart from the flags above because their state depends only
            // on m_scanType, not on m_stepTimeCtrl.
            if (enable)
            {
                // PPRBW is enabled for every scan type except SAexternal.
                m_R6PPRBWRdBtn.Enabled = (ScanType)m_scanType.Value == ScanType.SAexternal ? false : true;
                m_R7PPRBWRdBtn.Enabled = (ScanType)m_scanType.Value == ScanType.SAexternal ? false : true;
                m_R8PPRBWRdBtn.Enabled = (ScanType)m_scanType.Value == ScanType.SAexternal ? false : true;
                m_R9PPRBWRdBtn.Enabled = (ScanType)m_scanType.Value == ScanType.SAexternal ? false : true;
                m_R10PPRBWRdBtn.Enabled = (ScanType)m_scanType.Value == ScanType.SAexternal ? false : true;
                m_R6PPRBWTxtBox.Enabled = (ScanType)m_scanType.Value == ScanType.SAexternal ? false : true;
                m_R7PPRBWTxtBox.Enabled = (ScanType)m_scanType.Value == ScanType.SAexternal ? false : true;
                m_R8PPRBWTxtBox.Enabled = (ScanType)m_scanType.Value == ScanType.SAexternal ? false : true;
                m_R9PPRBWTxtBox.Enabled = (ScanType)m_scanType.Value == ScanType.SAexternal ? false : true;
                m_R10PPRBWTxtBox.Enabled = (ScanType)m_scanType.Value == ScanType.SAexternal ? false : true;

                // LogP is enabled only for PrePostSel. The radio buttons and text boxes use two
                // equivalent forms of the same test.
                m_R6LogPRdBtn.Enabled = (ScanType)m_scanType.Value == ScanType.PrePostSel ? true : false;
                m_R7LogPRdBtn.Enabled = (ScanType)m_scanType.Value == ScanType.PrePostSel ? true : false;
                m_R8LogPRdBtn.Enabled = (ScanType)m_scanType.Value == ScanType.PrePostSel ? true : false;
                m_R9LogPRdBtn.Enabled = (ScanType)m_scanType.Value == ScanType.PrePostSel ? true : false;
                m_R10LogPRdBtn.Enabled = (ScanType)m_scanType.Value == ScanType.PrePostSel ? true : false;
                m_R6LogPTxtBox.Enabled = (ScanType)m_scanType.Value != ScanType.PrePostSel ? false : true;
                m_R7LogPTxtBox.Enabled = (ScanType)m_scanType.Value != ScanType.PrePostSel ? false : true;
                m_R8LogPTxtBox.Enabled = (ScanType)m_scanType.Value != ScanType.PrePostSel ? false : true;
                m_R9LogPTxtBox.Enabled = (ScanType)m_scanType.Value != ScanType.PrePostSel ? false : true;
                m_R10LogPTxtBox.Enabled = (ScanType)m_scanType.Value != ScanType.PrePostSel ? false : true;          
            }
            else
            {
                // On the disable path the bandwidth controls are locked too, so no per-range
                // control stays editable while MeasRunning_ValueChanged holds the grid locked.
                m_R6PPRBWRdBtn.Enabled = false;
                m_R7PPRBWRdBtn.Enabled = false;
                m_R8PPRBWRdBtn.Enabled = false;
                m_R9PPRBWRdBtn.Enabled = false;
                m_R10PPRBWRdBtn.Enabled = false;
                m_R6PPRBWTxtBox.Enabled = false;
                m_R7PPRBWTxtBox.Enabled = false;
                m_R8PPRBWTxtBox.Enabled = false;
                m_R9PPRBWTxtBox.Enabled = false;
                m_R10PPRBWTxtBox.Enabled = false;

                m_R6LogPRdBtn.Enabled = false;
                m_R7LogPRdBtn.Enabled = false;
                m_R8LogPRdBtn.Enabled = false;
                m_R9LogPRdBtn.Enabled = false;
                m_R10LogPRdBtn.Enabled = false;
                m_R6LogPTxtBox.Enabled = false;
                m_R7LogPTxtBox.Enabled = false;
                m_R8LogPTxtBox.Enabled = false;
                m_R9LogPTxtBox.Enabled = false;
                m_R10LogPTxtBox.Enabled = false;
                m_R6StepTxtBox.Enabled = false;
                m_R7StepTxtBox.Enabled = false;
                m_R8StepTxtBox.Enabled = false;
                m_R9StepTxtBox.Enabled = false;
                m_R10StepTxtBox.Enabled = false;
            }
        }
    }
}
