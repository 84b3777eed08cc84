/*
 * Connects the five per-range rows of the scan table setup form to the measurement's settings and
 * to the soft-key panel. Each row's handlers write to slot "row minus one" of shared arrays such
 * as m_rangeStepMode, m_rangeMeasTimeMode, m_rangeScanPointsMode, m_rangeScanTimeMode and
 * m_rangeAutoStepRules. Focus handlers call FocusChanged, store the 1-based row number in
 * m_selectedRange, and then switch the panel to the matching context and page. ConnectRadioButtons
 * works the other way: it pushes m_scanType and the stored auto-step rules back into the radio
 * buttons, whose CheckedChanged handlers then write the same rule back. Helper methods suppress
 * typing, clear tab stops and step the panel back after a value is entered.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils;
using Keysight.SA.Concurrency;
using Keysight.SA.Data;
using Keysight.SA.Graph;
using Agilent.SA.Types;
using Agilent.SACommon;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public partial class ScanTableSetupControl : ResultControl
    {
        #region Control Event Handlers

        /*************************************************************************************************************/
        // Event Hander for STEP checkboxes
        /*************************************************************************************************************/
        private void R3StepAutoChkBox_CheckedChanged(Object sender, System.EventArgs e)
        {
            // Copies the checkbox state straight into the row's step mode. The array is 0-based,
            // so row R3 uses index 2; R4 and R5 below follow the same rule.
            m_rangeStepMode[2].Value = m_R3StepAutoChkBox.Checked;
        }

        private void R4StepAutoChkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Index 3 belongs to row R4. A checked box stores true and an unchecked box stores
            // false, with no other logic.
            m_rangeStepMode[3].Value = m_R4StepAutoChkBox.Checked;
        }

        private void R5StepAutoChkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Index 4 is the last slot, so these arrays must hold at least five entries for row R5
            // to work.
            m_rangeStepMode[4].Value = m_R5StepAutoChkBox.Checked;
        }

        /*************************************************************************************************************/
        // Event Hander for Meas Time checkboxes
        /*************************************************************************************************************/
        private void R1MeasTimeAutoChkBox_CheckedChanged(Object sender, System.EventArgs e)
        {
            // Meas Time auto boxes exist for all five rows, indexed 0 through 4. Each one mirrors
            // its Checked state into m_rangeMeasTimeMode.
            m_rangeMeasTimeMode[0].Value = m_R1MeasTimeAutoChkBox.Checked;
        }

        private void R2MeasTimeAutoChkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Row R2 writes slot 1. Changing this index would make the box drive another row's
            // setting.
            m_rangeMeasTimeMode[1].Value = m_R2MeasTimeAutoChkBox.Checked;
        }

        private void R3MeasTimeAutoChkBox_CheckedChanged(object sender, EventArgs e)
        {
            m_rangeMeasTimeMode[2].Value = m_R3MeasTimeAutoChkBox.Checked;
        }

        private void R4MeasTimeAutoChkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Row R4 maps to index 3, matching the row-minus-one rule used throughout this file.
            m_rangeMeasTimeMode[3].Value = m_R4MeasTimeAutoChkBox.Checked;
        }

        private void R5MeasTimeAutoChkBox_CheckedChanged(object sender, EventArgs e)
        {
            m_rangeMeasTimeMode[4].Value = m_R5MeasTimeAutoChkBox.Checked;
        }

        /*************************************************************************************************************/
        // Event Hander for Scan Points Auto checkboxes
        /*************************************************************************************************************/
        private void R1ScanPointsAutoChkBox_CheckedChanged(Object sender, System.EventArgs e)
        {
            // Scan Points auto boxes follow the same pattern, writing the checked state into
            // m_rangeScanPointsMode at index row minus one.
            m_rangeScanPointsMode[0].Value = m_R1ScanPointsAutoChkBox.Checked;
        }

        private void R2ScanPointsAutoChkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Row R2 uses slot 1 of the scan points mode array.
            m_rangeScanPointsMode[1].Value = m_R2ScanPointsAutoChkBox.Checked;
        }

        private void R3ScanPointsAutoChkBox_CheckedChanged(object sender, EventArgs e)
        {
            m_rangeScanPointsMode[2].Value = m_R3ScanPointsAutoChkBox.Checked;
        }

        private void R4ScanPointsAutoChkBox_CheckedChanged(object sender, EventArgs e)
        {
            m_rangeScanPointsMode[3].Value = m_R4ScanPointsAutoChkBox.Checked;
        }

        /// <summary>
        /// Row R5 writes the last slot, index 4.
        /// </summary>
        private void R5ScanPointsAutoChkBox_CheckedChanged(object sender, EventArgs e)
        {
            m_rangeScanPointsMode[4].Value = m_R5ScanPointsAutoChkBox.Checked;
        }

        /*************************************************************************************************************/
        // Event Hander for SCAN TIME Auto checkboxes
        /*************************************************************************************************************/
        private void R1ScanTimeAutoChkBox_CheckedChanged(Object sender, System.EventArgs e)
        {
            // Scan Time auto boxes write into m_rangeScanTimeMode. For example, checking R1 stores
            // true in index 0.
            m_rangeScanTimeMode[0].Value = m_R1ScanTimeAutoChkBox.Checked;
        }

        private void R2ScanTimeAutoChkBox_CheckedChanged(object sender, EventArgs e)
        {
            m_rangeScanTimeMode[1].Value = m_R2ScanTimeAutoChkBox.Checked;
        }

        private void R3ScanTimeAutoChkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Row R3 uses index 2 of the scan time mode array.
            m_rangeScanTimeMode[2].Value = m_R3ScanTimeAutoChkBox.Checked;
        }

        private void R4ScanTimeAutoChkBox_CheckedChanged(object sender, EventArgs e)
        {
            m_rangeScanTimeMode[3].Value = m_R4ScanTimeAutoChkBox.Checked;
        }

        private void R5ScanTimeAutoChkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Index 4 again marks the fifth and last row.
            m_rangeScanTimeMode[4].Value = m_R5ScanTimeAutoChkBox.Checked;
        }

        /*************************************************************************************************************/
        // Event Hander for TEXT BOXES
        /*************************************************************************************************************/
        private void R1PPRBWRdBtn_GotFocus(object sender, EventArgs e)
        {
            // FocusChanged is called before the row number and panel context change, so it still
            // sees the earlier m_selectedRange value.
            FocusChanged(sender, e);
            // m_selectedRange is 1-based (1 through 5), unlike the 0-based setting arrays.
            // Focusing row R1's button stores 1, while that row's settings live at index 0.
            m_selectedRange.Value = 1;
            // Opens the auto-rules panel keyed by "PPRBW" and passing parentView. Every row uses
            // the same context and the same trailing argument, so only m_selectedRange tells the
            // panel which row is active.
            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof (RangeStepAutoRulesPanelInfo), new object[] {"PPRBW", parentView}, 1));
        }

        private void R2PPRBWRdBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 2;
            // Same as row R1, except that m_selectedRange is set to 2.
            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof (RangeStepAutoRulesPanelInfo), new object[] {"PPRBW", parentView}, 1));
        }

        private void R3PPRBWRdBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 3;
            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof (RangeStepAutoRulesPanelInfo), new object[] {"PPRBW", parentView}, 1));
        }

        private void R4PPRBWRdBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 4;
            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof (RangeStepAutoRulesPanelInfo), new object[] {"PPRBW", parentView}, 1));
        }

        private void R5PPRBWRdBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 5;
            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof (RangeStepAutoRulesPanelInfo), new object[] {"PPRBW", parentView}, 1));
        }

        private void R1LogPRdBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 1;
            // The LogP buttons open the same auto-rules panel type, but pass the key "LogP"
            // instead of "PPRBW".
            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof (RangeStepAutoRulesPanelInfo), new object[] {"LogP", parentView}, 1));
        }

        private void R2LogPRdBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 2;
            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof (RangeStepAutoRulesPanelInfo), new object[] {"LogP", parentView}, 1));
        }

        private void R3LogPRdBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 3;
            // Row R3 in LogP mode: m_selectedRange becomes 3 before the context switch.
            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof (RangeStepAutoRulesPanelInfo), new object[] {"LogP", parentView}, 1));
        }

        private void R4LogPRdBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 4;
            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof (RangeStepAutoRulesPanelInfo), new object[] {"LogP", parentView}, 1));
        }

        private void R5LogPRdBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 5;
            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof (RangeStepAutoRulesPanelInfo), new object[] {"LogP", parentView}, 1));
        }

        /*************************************************************************************************************/
        // Event Hander for DROPDOWN BOXES
        /*************************************************************************************************************/
        private void R1AutorangeComboBox_GotFocus(object sender, EventArgs e)
        {
            // Dropdown focus first records the row, then makes sure the soft-key panel shows the
            // scan table context on page 3.
            FocusChanged(sender, e);
            m_selectedRange.Value = 1;
            // The context title is compared as an exact string, so any other title, including
            // "Auto Rules", causes the context to be replaced.
            if (parentView.PanelBase.CurrentContext.Title != "Scan Table")
            {
                // Installs a fresh scan table context, passing 3 as its final argument. That is
                // the same number the loop below waits for in CurrentPage.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof (ScanTablePanelInfo), new object[] {parentView}, 3));
                // Calls NextPage until the panel reports page 3. The loop ends only when
                // CurrentPage equals 3, so it depends on NextPage reaching that page.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
            else
            {
                // When the scan table context is already active, it is kept as is and only the
                // page is advanced to 3.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
        }

        private void R2AutorangeComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            // Row R2's autorange dropdown stores 2 and then goes through the same context and page
            // steps as row R1.
            m_selectedRange.Value = 2;
            if (parentView.PanelBase.CurrentContext.Title != "Scan Table")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof (ScanTablePanelInfo), new object[] {parentView}, 3));
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
            else
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
        }

        private void R3AutorangeComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 3;
            if (parentView.PanelBase.CurrentContext.Title != "Scan Table")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof (ScanTablePanelInfo), new object[] {parentView}, 3));
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
            else
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
        }

        private void R4AutorangeComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 4;
            if (parentView.PanelBase.CurrentContext.Title != "Scan Table")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof (ScanTablePanelInfo), new object[] {parentView}, 3));
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
            else
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
        }

        private void R5AutorangeComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 5;
            if (parentView.PanelBase.CurrentContext.Title != "Scan Table")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof (ScanTablePanelInfo), new object[] {parentView}, 3));
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
            else
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
        }

        private void R1AutoPreampComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            // The auto preamp dropdowns perform exactly the same context and page-3 navigation as
            // the autorange dropdowns. Only the row number stored here differs.
            m_selectedRange.Value = 1;
            if (parentView.PanelBase.CurrentContext.Title != "Scan Table")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof (ScanTablePanelInfo), new object[] {parentView}, 3));
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
            else
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
        }

        private void R2AutoPreampComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 2;
            if (parentView.PanelBase.CurrentContext.Title != "Scan Table")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof (ScanTablePanelInfo), new object[] {parentView}, 3));
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
            else
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
        }

        private void R3AutoPreampComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            // Row R3's preamp dropdown stores 3 in m_selectedRange before navigating.
            m_selectedRange.Value = 3;
            if (parentView.PanelBase.CurrentContext.Title != "Scan Table")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof (ScanTablePanelInfo), new object[] {parentView}, 3));
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
            else
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
        }

        private void R4AutoPreampComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 4;
            if (parentView.PanelBase.CurrentContext.Title != "Scan Table")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof (ScanTablePanelInfo), new object[] {parentView}, 3));
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
            else
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
        }

        private void R5AutoPreampComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            // Row R5 stores 5, the highest value m_selectedRange receives in this file.
            m_selectedRange.Value = 5;
            if (parentView.PanelBase.CurrentContext.Title != "Scan Table")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof (ScanTablePanelInfo), new object[] {parentView}, 3));
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
            else
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
        }

        /*************************************************************************************************************/
        // Event Hander for PPR BW Radio buttons
        /*************************************************************************************************************/

        private void R1PPRBWRdBtn_CheckedChanged(Object sender, System.EventArgs e)
        {
            // Runs on both check and uncheck, so the two branches cover both transitions of the
            // row R1 PPR BW button.
            if (m_R1PPRBWRdBtn.Checked)
            {
                // When the button is checked, row R1 is stored as PointsPerRbw in slot 0 of
                // m_rangeAutoStepRules.
                m_rangeAutoStepRules[0].Value = RangeAutoStepMode.PointsPerRbw;
                m_R1PPRBWTxtBox.Enabled = true;
                // While PointsPerRbw is selected, the LogP text box is enabled for every scan type
                // except Arbitrary. Under Arbitrary it is disabled.
                m_R1LogPTxtBox.Enabled = (ScanType) m_scanType.Value != ScanType.Arbitrary;
            }
            else
            {
                // When the button is unchecked, the rule switches to LogP.
                m_rangeAutoStepRules[0].Value = RangeAutoStepMode.LogP;
                // Unchecking enables both text boxes, whatever the scan type.
                m_R1PPRBWTxtBox.Enabled = true;
                m_R1LogPTxtBox.Enabled = true;
            }
        }

        private void R2PPRBWRdBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (m_R2PPRBWRdBtn.Checked)
            {
                // Row R2 applies the same rule in slot 1. For example, with m_scanType at
                // Arbitrary, checking this button disables m_R2LogPTxtBox.
                m_rangeAutoStepRules[1].Value = RangeAutoStepMode.PointsPerRbw;
                m_R2PPRBWTxtBox.Enabled = true;
                m_R2LogPTxtBox.Enabled = (ScanType) m_scanType.Value != ScanType.Arbitrary;
            }
            else
            {
                m_rangeAutoStepRules[1].Value = RangeAutoStepMode.LogP;
                m_R2PPRBWTxtBox.Enabled = true;
                m_R2LogPTxtBox.Enabled = true;
            }
        }

        private void R3PPRBWRdBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (m_R3PPRBWRdBtn.Checked)
            {
                m_rangeAutoStepRules[2].Value = RangeAutoStepMode.PointsPerRbw;
                m_R3PPRBWTxtBox.Enabled = true;
                m_R3LogPTxtBox.Enabled = (ScanType) m_scanType.Value != ScanType.Arbitrary;
            }
            else
            {
                m_rangeAutoStepRules[2].Value = RangeAutoStepMode.LogP;
                m_R3PPRBWTxtBox.Enabled = true;
                m_R3LogPTxtBox.Enabled = true;
            }
        }

        private void R4PPRBWRdBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (m_R4PPRBWRdBtn.Checked)
            {
                // Row R4 writes slot 3; its text box enabling follows the row R1 handler.
                m_rangeAutoStepRules[3].Value = RangeAutoStepMode.PointsPerRbw;
                m_R4PPRBWTxtBox.Enabled = true;
                m_R4LogPTxtBox.Enabled = (ScanType) m_scanType.Value != ScanType.Arbitrary;
            }
            else
            {
                m_rangeAutoStepRules[3].Value = RangeAutoStepMode.LogP;
                m_R4PPRBWTxtBox.Enabled = true;
                m_R4LogPTxtBox.Enabled = true;
            }
        }

        private void R5PPRBWRdBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (m_R5PPRBWRdBtn.Checked)
            {
                // Row R5 writes slot 4. The scan type check on the next lines applies here too.
                m_rangeAutoStepRules[4].Value = RangeAutoStepMode.PointsPerRbw;
                m_R5PPRBWTxtBox.Enabled = true;
                m_R5LogPTxtBox.Enabled = (ScanType) m_scanType.Value != ScanType.Arbitrary;
            }
            else
            {
                m_rangeAutoStepRules[4].Value = RangeAutoStepMode.LogP;
                m_R5PPRBWTxtBox.Enabled = true;
                m_R5LogPTxtBox.Enabled = true;
            }
        }

        private void R1LogPRdBtn_CheckedChanged(object sender, EventArgs e)
        {
            // This mirrors the PPR BW handler for the same row. When the pair switches, both
            // handlers fire and both write the same mode, so m_rangeAutoStepRules[0] ends up
            // consistent whichever one fires last.
            if (m_R1LogPRdBtn.Checked)
                m_rangeAutoStepRules[0].Value = RangeAutoStepMode.LogP;
            else
                m_rangeAutoStepRules[0].Value = RangeAutoStepMode.PointsPerRbw;
        }

        private void R2LogPRdBtn_CheckedChanged(object sender, EventArgs e)
        {
            // Row R2's LogP button: checked stores LogP in slot 1, and unchecked stores
            // PointsPerRbw.
            if (m_R2LogPRdBtn.Checked)
                m_rangeAutoStepRules[1].Value = RangeAutoStepMode.LogP;
            else
                m_rangeAutoStepRules[1].Value = RangeAutoStepMode.PointsPerRbw;
        }

        private void R3LogPRdBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (m_R3LogPRdBtn.Checked)
                m_rangeAutoStepRules[2].Value = RangeAutoStepMode.LogP;
            else
                m_rangeAutoStepRules[2].Value = RangeAutoStepMode.PointsPerRbw;
        }

        private void R4LogPRdBtn_CheckedChanged(object sender, EventArgs e)
        {
            // Row R4 uses slot 3. Unlike the PPR BW handler, this one does not touch any text box
            // enabled state.
            if (m_R4LogPRdBtn.Checked)
                m_rangeAutoStepRules[3].Value = RangeAutoStepMode.LogP;
            else
                m_rangeAutoStepRules[3].Value = RangeAutoStepMode.PointsPerRbw;
        }

        private void R5LogPRdBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (m_R5LogPRdBtn.Checked)
                m_rangeAutoStepRules[4].Value = RangeAutoStepMode.LogP;
            else
                m_rangeAutoStepRules[4].Value = RangeAutoStepMode.PointsPerRbw;
        }

        private void PanelFocusChanged(object sender, PanelInfoCreatedEventArgs args)
        {
        }

        private void ReFocusAfterValueChanged(object sender, EventArgs e)
        {
            // Hands the check to ControlsHelper.SafeBeginInvoke on this control. The panel title
            // and input state are therefore read when the delegate runs, not when the
            // value-changed event is raised.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
                {
                    // Only acts when the panel shows "Scan Table" or "Auto Rules" and the active
                    // function is still taking input. In any other context nothing happens.
                    if ((parentView.PanelBase.CurrentContext.Title == "Scan Table" ||
                         parentView.PanelBase.CurrentContext.Title == "Auto Rules")
                        && parentView.PanelBase.ActiveFunction.InputInProgress())
                    {
                        // Steps the panel back with Previous, leaving the in-progress entry for
                        // the active function.
                        parentView.PanelBase.Previous();
                    }
                }));
        }

        private void IgnoreKeyStrokes(object sender, KeyPressEventArgs e)
        {
            // Every character except Tab is marked handled, so the control ignores typed text
            // while Tab still moves focus.
            if (e.KeyChar != '\t')
            {
                // Setting Handled in a KeyPress handler stops WinForms from processing that
                // character. For example, typing "5" changes nothing.
                e.Handled = true;
            }
        }

        private void DisableTabStops()
        {
            // Looks only at the direct children of this control. Controls nested inside panels or
            // group boxes are not visited.
            foreach (Control control in this.Controls)
            {
                // The exact-type comparison means a class derived from ComboBox or TextBox does
                // not match, so it loses its tab stop just like a button or label would.
                if (control.GetType() != typeof (ComboBox) && control.GetType() != typeof (TextBox))
                {
                    // Exact ComboBox and TextBox children keep their current TabStop; every other
                    // direct child is removed from tab navigation.
                    control.TabStop = false;
                }
            }
        }

        /// <summary>
        ///     Syncs the ScanType to the UI by enabling or disable the Radio buttons
        /// </summary>
        private void ConnectRadioButtons()
        {
            // Under Arbitrary, LogP is unavailable on all five rows.
            if ((ScanType) m_scanType.Value == ScanType.Arbitrary)
            {
                m_R1LogPRdBtn.Enabled = false;
                m_R2LogPRdBtn.Enabled = false;
                m_R3LogPRdBtn.Enabled = false;
                m_R4LogPRdBtn.Enabled = false;
                m_R5LogPRdBtn.Enabled = false;

            }
            else
            {
                // For any other scan type, LogP is enabled only for LinearFrequency. Every scan
                // type that is neither Arbitrary nor LinearFrequency also leaves the buttons
                // disabled.
                m_R1LogPRdBtn.Enabled = ((ScanType) m_scanType.Value == ScanType.LinearFrequency);
                m_R2LogPRdBtn.Enabled = ((ScanType) m_scanType.Value == ScanType.LinearFrequency);
                m_R3LogPRdBtn.Enabled = ((ScanType) m_scanType.Value == ScanType.LinearFrequency);
                m_R4LogPRdBtn.Enabled = ((ScanType) m_scanType.Value == ScanType.LinearFrequency);
                m_R5LogPRdBtn.Enabled = ((ScanType) m_scanType.Value == ScanType.LinearFrequency);

            }

            // Each row's stored rule picks which button in its pair is checked. Any value other
            // than PointsPerRbw selects LogP.
            if ((RangeAutoStepMode) m_rangeAutoStepRules[0].Value == RangeAutoStepMode.PointsPerRbw)
            {
                // Setting Checked raises CheckedChanged when the state actually changes. Those
                // handlers write the same rule back into m_rangeAutoStepRules and update the row's
                // text boxes.
                m_R1PPRBWRdBtn.Checked = true;
                m_R1LogPRdBtn.Checked = false;
            }
            else
            {
                // Both buttons are set explicitly, so the pair stays exclusive even if WinForms
                // does not group them automatically.
                m_R1PPRBWRdBtn.Checked = false;
                m_R1LogPRdBtn.Checked = true;
            }

            if ((RangeAutoStepMode) m_rangeAutoStepRules[1].Value == RangeAutoStepMode.PointsPerRbw)
            {
                m_R2PPRBWRdBtn.Checked = true;
                m_R2LogPRdBtn.Checked = false;
            }
            else
            {
                m_R2PPRBWRdBtn.Checked = false;
                m_R2LogPRdBtn.Checked = true;
            }

            // Row R3 is synced from slot 2 in the same way.
            if ((RangeAutoStepMode) m_rangeAutoStepRules[2].Value == RangeAutoStepMode.PointsPerRbw)
            {
                m_R3PPRBWRdBtn.Checked = true;
                m_R3LogPRdBtn.Checked = false;
            }
            else
            {
                m_R3PPRBWRdBtn.Checked = false;
                m_R3LogPRdBtn.Checked = true;
            }

            if ((RangeAutoStepMode) m_rangeAutoStepRules[3].Value == RangeAutoStepMode.PointsPerRbw)
            {
                m_R4PPRBWRdBtn.Checked = true;
                m_R4LogPRdBtn.Checked = false;
            }
            else
            {
                m_R4PPRBWRdBtn.Checked = false;
                m_R4LogPRdBtn.Checked = true;
            }

            // Row R5 is synced from slot 4, the last entry of m_rangeAutoStepRules.
            if ((RangeAutoStepMode) m_rangeAutoStepRules[4].Value == RangeAutoStepMode.PointsPerRbw)
            {
                m_R5PPRBWRdBtn.Checked = true;
                m_R5LogPRdBtn.Checked = false;
            }
            else
            {
                m_R5PPRBWRdBtn.Checked = false;
                m_R5LogPRdBtn.Checked = true;
            }
        }
    }
    #endregion
}
