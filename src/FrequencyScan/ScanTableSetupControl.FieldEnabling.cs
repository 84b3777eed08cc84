/*
 * Keeps the Enabled and Visible state of the five per-range rows in the scan table setup panel in
 * line with the scan type, the step/time control mode and whether a measurement is running.
 * ScanType_ValueChanged applies the scan-type rules directly to the rows. MeasRunning_ValueChanged
 * decides whether the panel is locked and hands off to EnableAllKeys, which clears every field
 * when locking and recomputes the same scan-type rules when unlocking. Both paths read the shared
 * value holders m_scanType and m_stepTimeCtrl, so for the fields both of them touch they produce
 * the same Enabled result for a given scan type and mode. Only ScanType_ValueChanged ever changes
 * Visible.
 */
using System;

using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Services;
using Agilent.SA.Instrument;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Shared;
using Agilent.SA.Types;
using Agilent.SA.Utils;

using Keysight.SA.Data;
using Agilent.SA.Vsa.DisplayPane.WinFormControls;
using Agilent.TMF.FrameworkServices;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public partial class ScanTableSetupControl : ResultControl
    {
        /// <summary>
        /// Runs once when the control loads and only adjusts how the autorange and auto-preamp
        /// combo boxes respond to the keyboard; it sets no Enabled or Visible state.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // The base call comes first so that the Load event and the base class setup run before
            // the native combo box handles are messaged.
            base.OnLoad(e);

            // Sends the Win32 CB_SETEXTENDEDUI message to each autorange combo box to switch on
            // the extended user interface, which changes how the keyboard opens the drop-down
            // list; reading Handle creates the native window if it does not exist yet, so the
            // message always has a target.
            SendMessage(m_R1AutorangeComboBox.Handle, CB_SETEXTENDEDUI, true);
            SendMessage(m_R2AutorangeComboBox.Handle, CB_SETEXTENDEDUI, true);
            SendMessage(m_R3AutorangeComboBox.Handle, CB_SETEXTENDEDUI, true);
            SendMessage(m_R4AutorangeComboBox.Handle, CB_SETEXTENDEDUI, true);
            SendMessage(m_R5AutorangeComboBox.Handle, CB_SETEXTENDEDUI, true);

            // The auto-preamp combo boxes of all five ranges get the same extended-interface
            // setting, so both combo box columns behave alike from the keyboard.
            SendMessage(m_R1AutoPreampComboBox.Handle, CB_SETEXTENDEDUI, true);
            SendMessage(m_R2AutoPreampComboBox.Handle, CB_SETEXTENDEDUI, true);
            SendMessage(m_R3AutoPreampComboBox.Handle, CB_SETEXTENDEDUI, true);
            SendMessage(m_R4AutoPreampComboBox.Handle, CB_SETEXTENDEDUI, true);
            SendMessage(m_R5AutoPreampComboBox.Handle, CB_SETEXTENDEDUI, true);
        }

        #region Sets Widgets False/True
        /// <summary>
        /// Re-derives which per-range fields can be edited whenever the scan type changes, in three
        /// branches: Waveform, LogP, and every other scan type. Inside each branch, the Enabled
        /// state of the step, measure-time, scan-points and scan-time fields also depends on
        /// whether m_stepTimeCtrl is in Time or Stepcount mode.
        /// </summary>
        private void ScanType_ValueChanged(object sender, System.EventArgs e)
        {
            // All widget changes go into one delegate passed to ControlsHelper.SafeBeginInvoke, so
            // the five ranges are updated together rather than field by field from the handler
            // body.
            Utils.ControlsHelper.SafeBeginInvoke(this, delegate
            {
                //Set Disable/Enable if Waveform
                if (m_scanType.Value == ScanType.Waveform)
                {
                    // In Waveform, step, scan-points and scan-time fields are turned off for every
                    // range whatever the step/time mode. Scan points and scan time are therefore
                    // not editable in Waveform even in Stepcount mode.
                    m_R1StepAutoChkBox.Enabled = false; m_R2StepAutoChkBox.Enabled = false; m_R3StepAutoChkBox.Enabled = false;
                    m_R4StepAutoChkBox.Enabled = false; m_R5StepAutoChkBox.Enabled = false;

                    m_R1StepTxtBox.Enabled = false; m_R2StepTxtBox.Enabled = false; m_R3StepTxtBox.Enabled = false;
                    m_R4StepTxtBox.Enabled = false; m_R5StepTxtBox.Enabled = false;

                    m_R1ScanPointsAutoChkBox.Enabled = false; m_R2ScanPointsAutoChkBox.Enabled = false; m_R3ScanPointsAutoChkBox.Enabled = false;
                    m_R4ScanPointsAutoChkBox.Enabled = false; m_R5ScanPointsAutoChkBox.Enabled = false;

                    m_R1ScanPointsTxtBox.Enabled = false; m_R2ScanPointsTxtBox.Enabled = false; m_R3ScanPointsTxtBox.Enabled = false;
                    m_R4ScanPointsTxtBox.Enabled = false; m_R5ScanPointsTxtBox.Enabled = false;

                    m_R1ScanTimeAutoChkBox.Enabled = false; m_R2ScanTimeAutoChkBox.Enabled = false; m_R3ScanTimeAutoChkBox.Enabled = false;
                    m_R4ScanTimeAutoChkBox.Enabled = false; m_R5ScanTimeAutoChkBox.Enabled = false;

                    m_R1ScanTimeTxtBox.Enabled = false; m_R2ScanTimeTxtBox.Enabled = false; m_R3ScanTimeTxtBox.Enabled = false;
                    m_R4ScanTimeTxtBox.Enabled = false; m_R5ScanTimeTxtBox.Enabled = false;

                    // Neither bandwidth choice applies to Waveform, so both the PPRBW and the LogP
                    // radio buttons and their text boxes are disabled.
                    m_R1PPRBWRdBtn.Enabled = false; m_R2PPRBWRdBtn.Enabled = false; m_R3PPRBWRdBtn.Enabled = false;
                    m_R4PPRBWRdBtn.Enabled = false; m_R5PPRBWRdBtn.Enabled = false;
                    m_R1PPRBWTxtBox.Enabled = false; m_R2PPRBWTxtBox.Enabled = false; m_R3PPRBWTxtBox.Enabled = false;
                    m_R4PPRBWTxtBox.Enabled = false; m_R5PPRBWTxtBox.Enabled = false;

                    m_R1LogPRdBtn.Enabled = false; m_R2LogPRdBtn.Enabled = false; m_R3LogPRdBtn.Enabled = false;
                    m_R4LogPRdBtn.Enabled = false; m_R5LogPRdBtn.Enabled = false;
                    m_R1LogPTxtBox.Enabled = false; m_R2LogPTxtBox.Enabled = false; m_R3LogPTxtBox.Enabled = false;
                    m_R4LogPTxtBox.Enabled = false; m_R5LogPTxtBox.Enabled = false;

                    // The auto check boxes are made visible again here because the LogP branch
                    // hides them. Scan-time auto is shown but stays disabled from the step above.
                    m_R1MeasTimeAutoChkBox.Visible = true; m_R2MeasTimeAutoChkBox.Visible = true; m_R3MeasTimeAutoChkBox.Visible = true;
                    m_R4MeasTimeAutoChkBox.Visible = true; m_R5MeasTimeAutoChkBox.Visible = true;

                    m_R1ScanTimeAutoChkBox.Visible = true; m_R2ScanTimeAutoChkBox.Visible = true; m_R3ScanTimeAutoChkBox.Visible = true;
                    m_R4ScanTimeAutoChkBox.Visible = true; m_R5ScanTimeAutoChkBox.Visible = true;

                    // Only the measure-time auto box and text follow the mode in Waveform. In Time
                    // mode they are enabled; in Stepcount mode they are disabled, and so is
                    // everything else in this branch.
                    bool rangeMeasTimeAutoChkBox = (StepTimeControl)m_stepTimeCtrl.Value == StepTimeControl.Time;

                    m_R1MeasTimeAutoChkBox.Enabled = rangeMeasTimeAutoChkBox;
                    m_R2MeasTimeAutoChkBox.Enabled = rangeMeasTimeAutoChkBox;
                    m_R3MeasTimeAutoChkBox.Enabled = rangeMeasTimeAutoChkBox;
                    m_R4MeasTimeAutoChkBox.Enabled = rangeMeasTimeAutoChkBox;
                    m_R5MeasTimeAutoChkBox.Enabled = rangeMeasTimeAutoChkBox;

                    m_R1MeasTimeTxtBox.Enabled = rangeMeasTimeAutoChkBox;
                    m_R2MeasTimeTxtBox.Enabled = rangeMeasTimeAutoChkBox;
                    m_R3MeasTimeTxtBox.Enabled = rangeMeasTimeAutoChkBox;
                    m_R4MeasTimeTxtBox.Enabled = rangeMeasTimeAutoChkBox;
                    m_R5MeasTimeTxtBox.Enabled = rangeMeasTimeAutoChkBox;
                }
                //Set Disable/Enable if LogP
                else if (m_scanType.Value == ScanType.LogP)
                {
                    // LogP enables both bandwidth choices, PPRBW and LogP, on every range, unlike
                    // the final branch, which enables PPRBW only.
                    m_R1PPRBWRdBtn.Enabled = true; m_R2PPRBWRdBtn.Enabled = true; m_R3PPRBWRdBtn.Enabled = true;
                    m_R4PPRBWRdBtn.Enabled = true; m_R5PPRBWRdBtn.Enabled = true;
                    m_R1PPRBWTxtBox.Enabled = true; m_R2PPRBWTxtBox.Enabled = true; m_R3PPRBWTxtBox.Enabled = true;
                    m_R4PPRBWTxtBox.Enabled = true; m_R5PPRBWTxtBox.Enabled = true;

                    m_R1LogPRdBtn.Enabled = true; m_R2LogPRdBtn.Enabled = true; m_R3LogPRdBtn.Enabled = true;
                    m_R4LogPRdBtn.Enabled = true; m_R5LogPRdBtn.Enabled = true;
                    m_R1LogPTxtBox.Enabled = true; m_R2LogPTxtBox.Enabled = true; m_R3LogPTxtBox.Enabled = true;
                    m_R4LogPTxtBox.Enabled = true; m_R5LogPTxtBox.Enabled = true;

                    // The measure-time and scan-time auto boxes are both disabled and hidden in
                    // LogP. The matching text boxes below stay controlled by the step/time mode.
                    m_R1MeasTimeAutoChkBox.Enabled = false; m_R2MeasTimeAutoChkBox.Enabled = false; m_R3MeasTimeAutoChkBox.Enabled = false;
                    m_R4MeasTimeAutoChkBox.Enabled = false; m_R5MeasTimeAutoChkBox.Enabled = false;

                    m_R1ScanTimeAutoChkBox.Enabled = false; m_R2ScanTimeAutoChkBox.Enabled = false; m_R3ScanTimeAutoChkBox.Enabled = false;
                    m_R4ScanTimeAutoChkBox.Enabled = false; m_R5ScanTimeAutoChkBox.Enabled = false;

                    m_R1MeasTimeAutoChkBox.Visible = false; m_R2MeasTimeAutoChkBox.Visible = false; m_R3MeasTimeAutoChkBox.Visible = false;
                    m_R4MeasTimeAutoChkBox.Visible = false; m_R5MeasTimeAutoChkBox.Visible = false;

                    m_R1ScanTimeAutoChkBox.Visible = false; m_R2ScanTimeAutoChkBox.Visible = false; m_R3ScanTimeAutoChkBox.Visible = false;
                    m_R4ScanTimeAutoChkBox.Visible = false; m_R5ScanTimeAutoChkBox.Visible = false;

                    // In Time mode, the step auto box, step text and measure-time text are
                    // editable. In Stepcount mode all three are disabled.
                    bool rangeStepAutoChkBox = (StepTimeControl)m_stepTimeCtrl.Value == StepTimeControl.Time;

                    m_R1StepAutoChkBox.Enabled = rangeStepAutoChkBox; m_R2StepAutoChkBox.Enabled = rangeStepAutoChkBox;m_R3StepAutoChkBox.Enabled = rangeStepAutoChkBox;
                    m_R4StepAutoChkBox.Enabled = rangeStepAutoChkBox; m_R5StepAutoChkBox.Enabled = rangeStepAutoChkBox;

                    m_R1StepTxtBox.Enabled = rangeStepAutoChkBox; m_R2StepTxtBox.Enabled = rangeStepAutoChkBox; m_R3StepTxtBox.Enabled = rangeStepAutoChkBox;
                    m_R4StepTxtBox.Enabled = rangeStepAutoChkBox; m_R5StepTxtBox.Enabled = rangeStepAutoChkBox;

                    // The measure-time text box follows Time mode even though its auto box is
                    // hidden, so in LogP the value can only be entered by hand.
                    m_R1MeasTimeTxtBox.Enabled = rangeStepAutoChkBox; m_R2MeasTimeTxtBox.Enabled = rangeStepAutoChkBox; m_R3MeasTimeTxtBox.Enabled = rangeStepAutoChkBox;
                    m_R4MeasTimeTxtBox.Enabled = rangeStepAutoChkBox; m_R5MeasTimeTxtBox.Enabled = rangeStepAutoChkBox;

                    // Stepcount mode is the opposite switch. In LogP, scan points (auto and text)
                    // and scan-time text become editable, and the hidden scan-time auto box stays
                    // disabled.
                    bool rangeScanAutoChkBox = (StepTimeControl)m_stepTimeCtrl.Value == StepTimeControl.Stepcount;

                    m_R1ScanPointsAutoChkBox.Enabled = rangeScanAutoChkBox; m_R2ScanPointsAutoChkBox.Enabled = rangeScanAutoChkBox; m_R3ScanPointsAutoChkBox.Enabled = rangeScanAutoChkBox;
                    m_R4ScanPointsAutoChkBox.Enabled = rangeScanAutoChkBox; m_R5ScanPointsAutoChkBox.Enabled = rangeScanAutoChkBox;

                    m_R1ScanPointsTxtBox.Enabled = rangeScanAutoChkBox; m_R2ScanPointsTxtBox.Enabled = rangeScanAutoChkBox; m_R3ScanPointsTxtBox.Enabled = rangeScanAutoChkBox;
                    m_R4ScanPointsTxtBox.Enabled = rangeScanAutoChkBox; m_R5ScanPointsTxtBox.Enabled = rangeScanAutoChkBox;

                    // Scan-time text follows Stepcount in LogP, just as measure-time text follows
                    // Time.
                    m_R1ScanTimeTxtBox.Enabled = rangeScanAutoChkBox; m_R2ScanTimeTxtBox.Enabled = rangeScanAutoChkBox; m_R3ScanTimeTxtBox.Enabled = rangeScanAutoChkBox;
                    m_R4ScanTimeTxtBox.Enabled = rangeScanAutoChkBox; m_R5ScanTimeTxtBox.Enabled = rangeScanAutoChkBox;
                }

                //Set Disable/Enable if PPR
                else
                {

                    // This branch handles any scan type that is neither Waveform nor LogP. PPRBW
                    // is always available here, and the LogP choice is always off.
                    m_R1PPRBWRdBtn.Enabled = true; m_R2PPRBWRdBtn.Enabled = true; m_R3PPRBWRdBtn.Enabled = true;
                    m_R4PPRBWRdBtn.Enabled = true; m_R5PPRBWRdBtn.Enabled = true;
                    m_R1PPRBWTxtBox.Enabled = true; m_R2PPRBWTxtBox.Enabled = true; m_R3PPRBWTxtBox.Enabled = true;
                    m_R4PPRBWTxtBox.Enabled = true; m_R5PPRBWTxtBox.Enabled = true;

                    m_R1LogPRdBtn.Enabled = false; m_R2LogPRdBtn.Enabled = false; m_R3LogPRdBtn.Enabled = false;
                    m_R4LogPRdBtn.Enabled = false; m_R5LogPRdBtn.Enabled = false;
                    m_R1LogPTxtBox.Enabled = false; m_R2LogPTxtBox.Enabled = false; m_R3LogPTxtBox.Enabled = false;
                    m_R4LogPTxtBox.Enabled = false; m_R5LogPTxtBox.Enabled = false;

                    // Shows the auto boxes that the LogP branch may have hidden, so switching from
                    // LogP back to this type brings them back.
                    m_R1MeasTimeAutoChkBox.Visible = true; m_R2MeasTimeAutoChkBox.Visible = true; m_R3MeasTimeAutoChkBox.Visible = true;
                    m_R4MeasTimeAutoChkBox.Visible = true; m_R5MeasTimeAutoChkBox.Visible = true;

                    m_R1ScanTimeAutoChkBox.Visible = true; m_R2ScanTimeAutoChkBox.Visible = true; m_R3ScanTimeAutoChkBox.Visible = true;
                    m_R4ScanTimeAutoChkBox.Visible = true; m_R5ScanTimeAutoChkBox.Visible = true;

                    // In Time mode, measure-time auto/text and step auto/text are enabled
                    // together. For example, with Time selected, a range shows editable step and
                    // measure time but greyed scan points and scan time.
                    bool rangeMeasTimeAutoChkBox = (StepTimeControl)m_stepTimeCtrl.Value == StepTimeControl.Time;

                    m_R1MeasTimeAutoChkBox.Enabled = rangeMeasTimeAutoChkBox; m_R2MeasTimeAutoChkBox.Enabled = rangeMeasTimeAutoChkBox; m_R3MeasTimeAutoChkBox.Enabled = rangeMeasTimeAutoChkBox;
                    m_R4MeasTimeAutoChkBox.Enabled = rangeMeasTimeAutoChkBox; m_R5MeasTimeAutoChkBox.Enabled = rangeMeasTimeAutoChkBox;

                    m_R1MeasTimeTxtBox.Enabled = rangeMeasTimeAutoChkBox; m_R2MeasTimeTxtBox.Enabled = rangeMeasTimeAutoChkBox; m_R3MeasTimeTxtBox.Enabled = rangeMeasTimeAutoChkBox;
                    m_R4MeasTimeTxtBox.Enabled = rangeMeasTimeAutoChkBox; m_R5MeasTimeTxtBox.Enabled = rangeMeasTimeAutoChkBox;

                    m_R1StepAutoChkBox.Enabled = rangeMeasTimeAutoChkBox; m_R2StepAutoChkBox.Enabled = rangeMeasTimeAutoChkBox; m_R3StepAutoChkBox.Enabled = rangeMeasTimeAutoChkBox;
                    m_R4StepAutoChkBox.Enabled = rangeMeasTimeAutoChkBox; m_R5StepAutoChkBox.Enabled = rangeMeasTimeAutoChkBox;

                    m_R1StepTxtBox.Enabled = rangeMeasTimeAutoChkBox; m_R2StepTxtBox.Enabled = rangeMeasTimeAutoChkBox; m_R3StepTxtBox.Enabled = rangeMeasTimeAutoChkBox;
                    m_R4StepTxtBox.Enabled = rangeMeasTimeAutoChkBox; m_R5StepTxtBox.Enabled = rangeMeasTimeAutoChkBox;

                    // In Stepcount mode, the scan-time and scan-points auto boxes and texts are
                    // all enabled. Since the two booleans compare against different modes, no
                    // step/measure-time control shares a state with a scan-points/scan-time
                    // control here.
                    bool rangeScanAutoChkBox = (StepTimeControl)m_stepTimeCtrl.Value == StepTimeControl.Stepcount;

                    m_R1ScanTimeAutoChkBox.Enabled = rangeScanAutoChkBox; m_R2ScanTimeAutoChkBox.Enabled = rangeScanAutoChkBox; m_R3ScanTimeAutoChkBox.Enabled = rangeScanAutoChkBox;
                    m_R4ScanTimeAutoChkBox.Enabled = rangeScanAutoChkBox; m_R5ScanTimeAutoChkBox.Enabled = rangeScanAutoChkBox;

                    m_R1ScanTimeTxtBox.Enabled = rangeScanAutoChkBox; m_R2ScanTimeTxtBox.Enabled = rangeScanAutoChkBox; m_R3ScanTimeTxtBox.Enabled = rangeScanAutoChkBox;
                    m_R4ScanTimeTxtBox.Enabled = rangeScanAutoChkBox; m_R5ScanTimeTxtBox.Enabled = rangeScanAutoChkBox;

                    m_R1ScanPointsAutoChkBox.Enabled = rangeScanAutoChkBox; m_R2ScanPointsAutoChkBox.Enabled = rangeScanAutoChkBox; m_R3ScanPointsAutoChkBox.Enabled = rangeScanAutoChkBox;
                    m_R4ScanPointsAutoChkBox.Enabled = rangeScanAutoChkBox; m_R5ScanPointsAutoChkBox.Enabled = rangeScanAutoChkBox;

                    m_R1ScanPointsTxtBox.Enabled = rangeScanAutoChkBox; m_R2ScanPointsTxtBox.Enabled = rangeScanAutoChkBox; m_R3ScanPointsTxtBox.Enabled = rangeScanAutoChkBox;
                    m_R4ScanPointsTxtBox.Enabled = rangeScanAutoChkBox; m_R5ScanPointsTxtBox.Enabled = rangeScanAutoChkBox;
                }
            });
        }

        #endregion

        #region Locked widgets when measurement is running

        /// <summary>
        /// Locks or unlocks the whole panel when any running state changes by choosing the argument
        /// for EnableAllKeys. The lock depends on m_isScanStopped, m_isFMStopped and
        /// m_isRemeasStopped, with a special case for swept scans when m_rangeNumStateOn is 1.
        /// </summary>
        private void MeasRunning_ValueChanged(object sender, System.EventArgs e)
        {
            Utils.ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // When m_rangeNumStateOn is 1, a running swept scan does not lock the panel. It
                // only freezes the autorange and auto-preamp combo boxes.
                if (m_rangeNumStateOn.Value == 1)
                {
                    // Example: Swept sequence with m_isScanStopped false. The panel stays editable
                    // except for the ten combo boxes, whatever the FM and remeasure flags hold.
                    if (m_scanSequence.Value == ScanSequence.Swept && m_isScanStopped.Value == false)
                    {
                        // The order matters. EnableAllKeys(true) also enables the autorange and
                        // auto-preamp combo boxes, so they must be disabled afterwards or the
                        // swept-scan lock would be lost.
                        EnableAllKeys(true);
                        m_R1AutorangeComboBox.Enabled = false; m_R2AutorangeComboBox.Enabled = false; m_R3AutorangeComboBox.Enabled = false;
                        m_R4AutorangeComboBox.Enabled = false; m_R5AutorangeComboBox.Enabled = false;

                        m_R1AutoPreampComboBox.Enabled = false; m_R2AutoPreampComboBox.Enabled = false; m_R3AutoPreampComboBox.Enabled = false;
                        m_R4AutoPreampComboBox.Enabled = false; m_R5AutoPreampComboBox.Enabled = false;
                    }
                    else if (m_isScanStopped.Value && m_isFMStopped.Value && m_isRemeasStopped.Value)
                        EnableAllKeys(true);
                    else
                        EnableAllKeys(false);
                }
                else
                {
                    // With m_rangeNumStateOn not 1, there is no swept exception: all three stopped
                    // flags must be true to unlock.
                    if (m_isScanStopped.Value && m_isFMStopped.Value && m_isRemeasStopped.Value)
                        EnableAllKeys(true);
                    else
                        EnableAllKeys(false);
                }
            });
        }

        /// <summary>
        /// Sets every editable field of all five ranges at once. With enable false, every field it
        /// touches is disabled. With enable true, the range check boxes, start/stop, RBW,
        /// attenuation and preamp controls are enabled, and the mode-dependent fields get the same
        /// scan-type and step/time rules used by ScanType_ValueChanged. It never changes Visible,
        /// so hidden auto boxes stay hidden.
        /// </summary>
        private void EnableAllKeys(bool enable)
        {
            // These range, start/stop and RBW controls do not depend on scan type or mode, so they
            // just follow the argument.
            m_Range1ChkBox.Enabled = enable; m_Range2ChkBox.Enabled = enable; m_Range3ChkBox.Enabled = enable;
            m_Range4ChkBox.Enabled = enable; m_Range5ChkBox.Enabled = enable;

            m_R1StartTxtBox.Enabled = enable; m_R2StartTxtBox.Enabled = enable; m_R3StartTxtBox.Enabled = enable;
            m_R4StartTxtBox.Enabled = enable; m_R5StartTxtBox.Enabled = enable;
            m_R1StopTxtBox.Enabled = enable; m_R2StopTxtBox.Enabled = enable; m_R3StopTxtBox.Enabled = enable;
            m_R4StopTxtBox.Enabled = enable; m_R5StopTxtBox.Enabled = enable;
            m_R1RBWAutoChkBox.Enabled = enable; m_R2RBWAutoChkBox.Enabled = enable; m_R3RBWAutoChkBox.Enabled = enable;
            m_R4RBWAutoChkBox.Enabled = enable; m_R5RBWAutoChkBox.Enabled = enable;

            m_R1RBWTxtBox.Enabled = enable; m_R2RBWTxtBox.Enabled = enable; m_R3RBWTxtBox.Enabled = enable;
            m_R4RBWTxtBox.Enabled = enable; m_R5RBWTxtBox.Enabled = enable;

            // The mode-dependent states start as false and are computed only when enabling, so
            // locking needs no extra branch to disable them.
            bool rangeStepAutoChkBoxState = false;

            bool rangeMeasTimeAutoChkBoxState = false;
            bool rangeMeasTimeTxtBoxState = false;

            bool rangeScanPointsAutoChkBoxState = false;

            bool rangeScanTimeAutoChkBoxState = false;
            bool rangeScanTimeTxtBoxState = false;

            // These are the enable rules while the panel is unlocked. Step auto needs Time mode
            // and not Waveform. MeasTime auto needs Time mode and not LogP. MeasTime text needs
            // Time mode only. ScanPoints needs Stepcount mode and not Waveform. ScanTime auto
            // needs Stepcount mode and neither LogP nor Waveform. ScanTime text needs Stepcount
            // mode and not Waveform.
            if (enable)
            {
                // Example: Time mode with LogP. Step auto is true, measure-time auto is false, and
                // measure-time text is true; every scan-points and scan-time state is false.
                rangeStepAutoChkBoxState = ((StepTimeControl)m_stepTimeCtrl.Value == StepTimeControl.Time) && ((ScanType)m_scanType.Value != ScanType.Waveform);

                rangeMeasTimeAutoChkBoxState = ((StepTimeControl)m_stepTimeCtrl.Value == StepTimeControl.Time) && ((ScanType)m_scanType.Value != ScanType.LogP);
                rangeMeasTimeTxtBoxState = ((StepTimeControl)m_stepTimeCtrl.Value == StepTimeControl.Time) ? true : false;

                rangeScanPointsAutoChkBoxState = ((StepTimeControl)m_stepTimeCtrl.Value == StepTimeControl.Stepcount) && ((ScanType)m_scanType.Value != ScanType.Waveform);

                rangeScanTimeAutoChkBoxState = ((StepTimeControl)m_stepTimeCtrl.Value == StepTimeControl.Stepcount) && ((ScanType)m_scanType.Value != ScanType.LogP) && ((ScanType)m_scanType.Value != ScanType.Waveform);
                rangeScanTimeTxtBoxState = ((StepTimeControl)m_stepTimeCtrl.Value == StepTimeControl.Stepcount) && ((ScanType)m_scanType.Value != ScanType.Waveform);

            }
            // The computed states are applied to all five ranges. Each step, scan-points and
            // scan-time auto box shares its state with its text box, while measure-time and
            // scan-time each keep separate auto and text states.
            m_R1StepAutoChkBox.Enabled = rangeStepAutoChkBoxState; m_R2StepAutoChkBox.Enabled = rangeStepAutoChkBoxState; m_R3StepAutoChkBox.Enabled = rangeStepAutoChkBoxState;
            m_R4StepAutoChkBox.Enabled = rangeStepAutoChkBoxState; m_R5StepAutoChkBox.Enabled = rangeStepAutoChkBoxState;

            m_R1StepTxtBox.Enabled = rangeStepAutoChkBoxState; m_R2StepTxtBox.Enabled = rangeStepAutoChkBoxState; m_R3StepTxtBox.Enabled = rangeStepAutoChkBoxState;
            m_R4StepTxtBox.Enabled = rangeStepAutoChkBoxState; m_R5StepTxtBox.Enabled = rangeStepAutoChkBoxState;

            m_R1MeasTimeAutoChkBox.Enabled = rangeMeasTimeAutoChkBoxState; m_R2MeasTimeAutoChkBox.Enabled = rangeMeasTimeAutoChkBoxState; m_R3MeasTimeAutoChkBox.Enabled = rangeMeasTimeAutoChkBoxState;
            m_R4MeasTimeAutoChkBox.Enabled = rangeMeasTimeAutoChkBoxState; m_R5MeasTimeAutoChkBox.Enabled = rangeMeasTimeAutoChkBoxState;

            m_R1MeasTimeTxtBox.Enabled = rangeMeasTimeTxtBoxState; m_R2MeasTimeTxtBox.Enabled = rangeMeasTimeTxtBoxState; m_R3MeasTimeTxtBox.Enabled = rangeMeasTimeTxtBoxState;
            m_R4MeasTimeTxtBox.Enabled = rangeMeasTimeTxtBoxState; m_R5MeasTimeTxtBox.Enabled = rangeMeasTimeTxtBoxState;

            m_R1ScanPointsAutoChkBox.Enabled = rangeScanPointsAutoChkBoxState; m_R2ScanPointsAutoChkBox.Enabled = rangeScanPointsAutoChkBoxState; m_R3ScanPointsAutoChkBox.Enabled = rangeScanPointsAutoChkBoxState;
            m_R4ScanPointsAutoChkBox.Enabled = rangeScanPointsAutoChkBoxState; m_R5ScanPointsAutoChkBox.Enabled = rangeScanPointsAutoChkBoxState;

            m_R1ScanPointsTxtBox.Enabled = rangeScanPointsAutoChkBoxState; m_R2ScanPointsTxtBox.Enabled = rangeScanPointsAutoChkBoxState; m_R3ScanPointsTxtBox.Enabled = rangeScanPointsAutoChkBoxState;
            m_R4ScanPointsTxtBox.Enabled = rangeScanPointsAutoChkBoxState; m_R5ScanPointsTxtBox.Enabled = rangeScanPointsAutoChkBoxState;

            m_R1ScanTimeAutoChkBox.Enabled = rangeScanTimeAutoChkBoxState; m_R2ScanTimeAutoChkBox.Enabled = rangeScanTimeAutoChkBoxState; m_R3ScanTimeAutoChkBox.Enabled = rangeScanTimeAutoChkBoxState;
            m_R4ScanTimeAutoChkBox.Enabled = rangeScanTimeAutoChkBoxState; m_R5ScanTimeAutoChkBox.Enabled = rangeScanTimeAutoChkBoxState;

            m_R1ScanTimeTxtBox.Enabled = rangeScanTimeTxtBoxState; m_R2ScanTimeTxtBox.Enabled = rangeScanTimeTxtBoxState; m_R3ScanTimeTxtBox.Enabled = rangeScanTimeTxtBoxState;
            m_R4ScanTimeTxtBox.Enabled = rangeScanTimeTxtBoxState; m_R5ScanTimeTxtBox.Enabled = rangeScanTimeTxtBoxState;


            // Attenuation and internal preamp follow the argument directly, whatever the scan
            // type.
            m_R1AttenTxtBox.Enabled = enable; m_R2AttenTxtBox.Enabled = enable; m_R3AttenTxtBox.Enabled = enable;
            m_R4AttenTxtBox.Enabled = enable; m_R5AttenTxtBox.Enabled = enable;

            m_R1IntpreampComboBox.Enabled = enable; m_R2IntpreampComboBox.Enabled = enable; m_R3IntpreampComboBox.Enabled = enable;
            m_R4IntpreampComboBox.Enabled = enable; m_R5IntpreampComboBox.Enabled = enable;

            // These combo boxes are enabled here even during a running swept scan.
            // MeasRunning_ValueChanged disables them again after this call in that case.
            m_R1AutorangeComboBox.Enabled = enable; m_R2AutorangeComboBox.Enabled = enable; m_R3AutorangeComboBox.Enabled = enable;
            m_R4AutorangeComboBox.Enabled = enable; m_R5AutorangeComboBox.Enabled = enable;

            m_R1AutoPreampComboBox.Enabled = enable; m_R2AutoPreampComboBox.Enabled = enable; m_R3AutoPreampComboBox.Enabled = enable;
            m_R4AutoPreampComboBox.Enabled = enable; m_R5AutoPreampComboBox.Enabled = enable;

            // The bandwidth radio buttons and texts follow scan type only when unlocking. PPRBW is
            // on for any type except Waveform, and LogP is on only for LogP.
            if (enable)
            {
                // Example: with LogP selected, PPRBW and LogP are both enabled. With Waveform,
                // both are disabled. With any other type, only PPRBW is enabled.
                m_R1PPRBWRdBtn.Enabled = (m_scanType.Value == ScanType.Waveform) ? false : true; m_R2PPRBWRdBtn.Enabled = (m_scanType.Value == ScanType.Waveform) ? false : true; m_R3PPRBWRdBtn.Enabled = (m_scanType.Value == ScanType.Waveform) ? false : true;
                m_R4PPRBWRdBtn.Enabled = (m_scanType.Value == ScanType.Waveform) ? false : true; m_R5PPRBWRdBtn.Enabled = (m_scanType.Value == ScanType.Waveform) ? false : true;

                m_R1PPRBWTxtBox.Enabled = (m_scanType.Value == ScanType.Waveform) ? false : true; m_R2PPRBWTxtBox.Enabled = (m_scanType.Value == ScanType.Waveform) ? false : true; m_R3PPRBWTxtBox.Enabled = (m_scanType.Value == ScanType.Waveform) ? false : true;
                m_R4PPRBWTxtBox.Enabled = (m_scanType.Value == ScanType.Waveform) ? false : true; m_R5PPRBWTxtBox.Enabled = (m_scanType.Value == ScanType.Waveform) ? false : true;


                m_R1LogPRdBtn.Enabled = (m_scanType.Value == ScanType.LogP) ? true : false; m_R2LogPRdBtn.Enabled = (m_scanType.Value == ScanType.LogP) ? true : false; m_R3LogPRdBtn.Enabled = (m_scanType.Value == ScanType.LogP) ? true : false;
                m_R4LogPRdBtn.Enabled = (m_scanType.Value == ScanType.LogP) ? true : false; m_R5LogPRdBtn.Enabled = (m_scanType.Value == ScanType.LogP) ? true : false;

                m_R1LogPTxtBox.Enabled = (m_scanType.Value == ScanType.LogP) ? true : false; m_R2LogPTxtBox.Enabled = (m_scanType.Value == ScanType.LogP) ? true : false; m_R3LogPTxtBox.Enabled = (m_scanType.Value == ScanType.LogP) ? true : false;
                m_R4LogPTxtBox.Enabled = (m_scanType.Value == ScanType.LogP) ? true : false; m_R5LogPTxtBox.Enabled = (m_scanType.Value == ScanType.LogP) ? true : false;
            }
            else
            {
                // When locking, both bandwidth choices are disabled on every range regardless of
                // scan type.
                m_R1PPRBWRdBtn.Enabled = false; m_R2PPRBWRdBtn.Enabled = false; m_R3PPRBWRdBtn.Enabled = false;
                m_R4PPRBWRdBtn.Enabled = false; m_R5PPRBWRdBtn.Enabled = false;
                m_R1PPRBWTxtBox.Enabled = false; m_R2PPRBWTxtBox.Enabled = false; m_R3PPRBWTxtBox.Enabled = false;
                m_R4PPRBWTxtBox.Enabled = false; m_R5PPRBWTxtBox.Enabled = false;

                m_R1LogPRdBtn.Enabled = false; m_R2LogPRdBtn.Enabled = false; m_R3LogPRdBtn.Enabled = false;
                m_R4LogPRdBtn.Enabled = false; m_R5LogPRdBtn.Enabled = false;
                m_R1LogPTxtBox.Enabled = false; m_R2LogPTxtBox.Enabled = false; m_R3LogPTxtBox.Enabled = false;
                m_R4LogPTxtBox.Enabled = false; m_R5LogPTxtBox.Enabled = false;

                // The step text boxes already got false from the locals above when locking; they
                // are set again here with the other locked fields.
                m_R1StepTxtBox.Enabled = false; m_R2StepTxtBox.Enabled = false; m_R3StepTxtBox.Enabled = false;
                m_R4StepTxtBox.Enabled = false; m_R5StepTxtBox.Enabled = false;
            }
        }
        #endregion
    }
}
