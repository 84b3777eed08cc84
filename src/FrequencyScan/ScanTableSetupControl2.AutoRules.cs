/*
 * Event handlers and setup for ranges 6 to 10 of the scan table form. A range's one-based number N
 * maps to index N-1 in every m_range parameter array, while m_selectedRange holds N itself. Check
 * boxes write their state straight into auto mode parameters, and radio buttons write the range's
 * auto step rule. Focus handlers mark the range as selected and move the soft panel to the
 * matching page. ConnectRadioButtons and ConnectCheckBoxes go the other way, copying parameter
 * values into the controls.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Dsp.UniversalAnalyzer;
using Agilent.SA.Dsp;
using Agilent.SA.Types;
namespace Agilent.SA.Measurements.FrequencyScan
{
    /// <summary>
    /// Summary description for ScanTableSetupControl.
    /// </summary>
    public partial class ScanTableSetupControl2 : Agilent.SA.Application.Controls.ResultControl
    {
        /// <summary>
        /// Range 10 is index 9. A checked box sets the meas time auto parameter to true, and a
        /// cleared one sets it to false.
        /// </summary>
        private void R10MeasTimeAutoChkBox_CheckedChanged(object sender, EventArgs e)
        {
            m_rangeMeasTimeMode[9].Value = m_R10MeasTimeAutoChkBox.Checked;
        }

        /// <summary>
        /// Range 6 is index 5, and its scan points auto parameter follows the box. The four
        /// handlers below repeat this for ranges 7 to 10 at indices 6 to 9.
        /// </summary>
        private void R6ScanPointsAutoChkBox_CheckedChanged(object sender, EventArgs e)
        {
            m_rangeScanPointsMode[5].Value = m_R6ScanPointsAutoChkBox.Checked;
        }

        private void R7ScanPointsAutoChkBox_CheckedChanged(object sender, EventArgs e)
        {
            m_rangeScanPointsMode[6].Value = m_R7ScanPointsAutoChkBox.Checked;
        }

        private void R8ScanPointsAutoChkBox_CheckedChanged(object sender, EventArgs e)
        {
            m_rangeScanPointsMode[7].Value = m_R8ScanPointsAutoChkBox.Checked;
        }

        private void R9ScanPointsAutoChkBox_CheckedChanged(object sender, EventArgs e)
        {
            m_rangeScanPointsMode[8].Value = m_R9ScanPointsAutoChkBox.Checked;
        }

        private void R10ScanPointsAutoChkBox_CheckedChanged(object sender, EventArgs e)
        {
            m_rangeScanPointsMode[9].Value = m_R10ScanPointsAutoChkBox.Checked;
        }

        /// <summary>
        /// Scan time auto follows the same pattern, from range 6 at index 5 through range 10 at
        /// index 9.
        /// </summary>
        private void R6ScanTimeAutoChkBox_CheckedChanged(object sender, EventArgs e)
        {
            m_rangeScanTimeMode[5].Value = m_R6ScanTimeAutoChkBox.Checked;
        }

        private void R7ScanTimeAutoChkBox_CheckedChanged(object sender, EventArgs e)
        {
            m_rangeScanTimeMode[6].Value = m_R7ScanTimeAutoChkBox.Checked;
        }

        private void R8ScanTimeAutoChkBox_CheckedChanged(object sender, EventArgs e)
        {
            m_rangeScanTimeMode[7].Value = m_R8ScanTimeAutoChkBox.Checked;
        }

        private void R9ScanTimeAutoChkBox_CheckedChanged(object sender, EventArgs e)
        {
            m_rangeScanTimeMode[8].Value = m_R9ScanTimeAutoChkBox.Checked;
        }

        private void R10ScanTimeAutoChkBox_CheckedChanged(object sender, EventArgs e)
        {
            m_rangeScanTimeMode[9].Value = m_R10ScanTimeAutoChkBox.Checked;
        }

        #region edits for auto rules


        /// <summary>
        /// FocusChanged runs first. The range is then marked as selected before the panel switch,
        /// so the new value is already set when the auto rules panel activates on page 1 with the
        /// PPRBW argument.
        /// </summary>
        private void R6PPRBWRdBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);

            // This is the one-based range number, unlike the array indices used elsewhere: 6 here,
            // but index 5 in m_rangeAutoStepRules.
            m_selectedRange.Value = 6;
            // The argument array is built anew on each focus: the rule name, then the parent view.
            parentView.PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                    typeof(RangeStepAutoRulesPanelInfo),
                    new object[] { "PPRBW", parentView },
                    1
                ));

        }

        /// <summary>
        /// Range 7 is identical to range 6 apart from the number written to m_selectedRange.
        /// </summary>
        private void R7PPRBWRdBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 7;

            parentView.PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                    typeof(RangeStepAutoRulesPanelInfo),
                    new object[] { "PPRBW", parentView },
                    1
                ));
        }

        /// <summary>
        /// Range 8 follows the same steps, with 8 as the selected range.
        /// </summary>
        private void R8PPRBWRdBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 8;
            parentView.PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                    typeof(RangeStepAutoRulesPanelInfo),
                    new object[] { "PPRBW", parentView },
                    1
                ));
        }

        /// <summary>
        /// Range 9 follows the same steps, with 9 as the selected range.
        /// </summary>
        private void R9PPRBWRdBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 9;
            parentView.PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                    typeof(RangeStepAutoRulesPanelInfo),
                    new object[] { "PPRBW", parentView },
                    1
                ));
        }

        /// <summary>
        /// Range 10 follows the same steps, with 10 as the selected range.
        /// </summary>
        private void R10PPRBWRdBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 10;
            parentView.PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                    typeof(RangeStepAutoRulesPanelInfo),
                    new object[] { "PPRBW", parentView },
                    1
                ));
        }

        /// <summary>
        /// The LogP handlers differ from the PPRBW ones only in their first constructor argument,
        /// "LogP". The panel type and page 1 are the same.
        /// </summary>
        private void R6LogPRdBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 6;
            parentView.PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                    typeof(RangeStepAutoRulesPanelInfo),
                    new object[] { "LogP", parentView },
                    1
                ));
        }

        /// <summary>
        /// Range 7, LogP rule.
        /// </summary>
        private void R7LogPRdBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 7;
            parentView.PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                    typeof(RangeStepAutoRulesPanelInfo),
                    new object[] { "LogP", parentView },
                    1
                ));
        }

        /// <summary>
        /// Range 8, LogP rule.
        /// </summary>
        private void R8LogPRdBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 8;
            parentView.PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                    typeof(RangeStepAutoRulesPanelInfo),
                    new object[] { "LogP", parentView },
                    1
                ));
        }

        /// <summary>
        /// Range 9, LogP rule.
        /// </summary>
        private void R9LogPRdBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 9;
            parentView.PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                    typeof(RangeStepAutoRulesPanelInfo),
                    new object[] { "LogP", parentView },
                    1
                ));
        }

        /// <summary>
        /// Range 10, LogP rule.
        /// </summary>
        private void R10LogPRdBtn_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 10;
            parentView.PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                    typeof(RangeStepAutoRulesPanelInfo),
                    new object[] { "LogP", parentView },
                    1
                ));
        }

        /// <summary>
        /// Autorange focus marks range 6 as selected and brings the Scan Table panel to page 3. The
        /// panel is recognised by its title text, so a current panel titled exactly "Scan Table" is
        /// only paged, not rebuilt.
        /// </summary>
        private void R6AutorangeComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 6;
            if (parentView.PanelBase.CurrentContext.Title != "Scan Table")
            {
                // Activation asks for page 3, but the loop below still pages forward until
                // CurrentPage reads 3.
                parentView.PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                    typeof(ScanTablePanelInfo),
                    new object[] { parentView },
                    3
                ));

                // The loop ends only when CurrentPage reads 3. Starting on page 1 and moving one
                // page per call, it calls NextPage twice.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
            else
            {
                // When the panel is already current, this only pages forward from wherever it
                // stands, with no new activation.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
        }

        /// <summary>
        /// Range 7 uses the same title test and paging, with 7 as the selected range.
        /// </summary>
        private void R7AutorangeComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 7;

            if (parentView.PanelBase.CurrentContext.Title != "Scan Table")
            {
                parentView.PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                    typeof(ScanTablePanelInfo),
                    new object[] { parentView },
                    3
                ));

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

        /// <summary>
        /// Range 8 uses the same title test and paging, with 8 as the selected range.
        /// </summary>
        private void R8AutorangeComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 8;
            if (parentView.PanelBase.CurrentContext.Title != "Scan Table")
            {
                parentView.PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                    typeof(ScanTablePanelInfo),
                    new object[] { parentView },
                    3
                ));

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

        /// <summary>
        /// Range 9 uses the same title test and paging, with 9 as the selected range.
        /// </summary>
        private void R9AutorangeComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 9;
            if (parentView.PanelBase.CurrentContext.Title != "Scan Table")
            {
                parentView.PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                    typeof(ScanTablePanelInfo),
                    new object[] { parentView },
                    3
                ));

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

        /// <summary>
        /// Range 10 uses the same title test and paging, with 10 as the selected range.
        /// </summary>
        private void R10AutorangeComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 10;
            if (parentView.PanelBase.CurrentContext.Title != "Scan Table")
            {
                parentView.PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                    typeof(ScanTablePanelInfo),
                    new object[] { parentView },
                    3
                ));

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

        /// <summary>
        /// Preamp focus follows the autorange steps exactly and ends on the same Scan Table page 3.
        /// </summary>
        private void R6AutoPreampComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 6;
            if (parentView.PanelBase.CurrentContext.Title != "Scan Table")
            {
                parentView.PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                    typeof(ScanTablePanelInfo),
                    new object[] { parentView },
                    3
                ));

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

        /// <summary>
        /// Range 7 preamp, with the same steps as range 6.
        /// </summary>
        private void R7AutoPreampComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 7;
            if (parentView.PanelBase.CurrentContext.Title != "Scan Table")
            {
                parentView.PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                    typeof(ScanTablePanelInfo),
                    new object[] { parentView },
                    3
                ));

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

        /// <summary>
        /// Range 8 preamp, with the same steps as range 6.
        /// </summary>
        private void R8AutoPreampComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 8;
            if (parentView.PanelBase.CurrentContext.Title != "Scan Table")
            {
                parentView.PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                    typeof(ScanTablePanelInfo),
                    new object[] { parentView },
                    3
                ));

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

        /// <summary>
        /// Range 9 preamp, with the same steps as range 6.
        /// </summary>
        private void R9AutoPreampComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 9;
            if (parentView.PanelBase.CurrentContext.Title != "Scan Table")
            {
                parentView.PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                    typeof(ScanTablePanelInfo),
                    new object[] { parentView },
                    3
                ));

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

        /// <summary>
        /// Range 10 preamp, with the same steps as range 6.
        /// </summary>
        private void R10AutoPreampComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 10;
            if (parentView.PanelBase.CurrentContext.Title != "Scan Table")
            {
                parentView.PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                    typeof(ScanTablePanelInfo),
                    new object[] { parentView },
                    3
                ));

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

        /// <summary>
        /// Radio pair for range 6 (index 5). Checked picks PercentOfPrevRBW, enables the PPRBW box,
        /// and enables the LogP box unless the scan type is Swept. Cleared picks LogPoints and
        /// enables both boxes.
        /// </summary>
        private void R6PPRBWRdBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (m_R6PPRBWRdBtn.Checked)
            {
                m_rangeAutoStepRules[5].Value = RangeAutoStepMode.PercentOfPrevRBW;
                m_R6PPRBWTxtBox.Enabled = true;
                // Swept gives false and any other scan type gives true. The cleared branch below
                // enables the LogP box whatever the scan type.
                m_R6LogPTxtBox.Enabled = ((ScanType)m_scanType.Value == ScanType.Swept) ? false : true;
            }
            else
            {
                // If both handlers are attached, choosing LogP runs this one (cleared) and
                // R6LogPRdBtn_CheckedChanged (checked). Both write LogPoints, so the order in
                // which they run does not change the result.
                m_rangeAutoStepRules[5].Value = RangeAutoStepMode.LogPoints;
                m_R6PPRBWTxtBox.Enabled = true;
                m_R6LogPTxtBox.Enabled = true;
            }
        }

        /// <summary>
        /// Range 7 at index 6 follows the same rules.
        /// </summary>
        private void R7PPRBWRdBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (m_R7PPRBWRdBtn.Checked)
            {
                m_rangeAutoStepRules[6].Value = RangeAutoStepMode.PercentOfPrevRBW;
                m_R7PPRBWTxtBox.Enabled = true;
                m_R7LogPTxtBox.Enabled = ((ScanType)m_scanType.Value == ScanType.Swept) ? false : true;
            }
            else
            {
                m_rangeAutoStepRules[6].Value = RangeAutoStepMode.LogPoints;
                m_R7PPRBWTxtBox.Enabled = true;
                m_R7LogPTxtBox.Enabled = true;

            }
        }

        /// <summary>
        /// Range 8 at index 7 follows the same rules.
        /// </summary>
        private void R8PPRBWRdBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (m_R8PPRBWRdBtn.Checked)
            {
                m_rangeAutoStepRules[7].Value = RangeAutoStepMode.PercentOfPrevRBW;
                m_R8PPRBWTxtBox.Enabled = true;
                m_R8LogPTxtBox.Enabled = ((ScanType)m_scanType.Value == ScanType.Swept) ? false : true;
            }
            else
            {
                m_rangeAutoStepRules[7].Value = RangeAutoStepMode.LogPoints;
                m_R8PPRBWTxtBox.Enabled = true;
                m_R8LogPTxtBox.Enabled = true;
            }
        }

        /// <summary>
        /// Range 9 at index 8 follows the same rules.
        /// </summary>
        private void R9PPRBWRdBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (m_R9PPRBWRdBtn.Checked)
            {
                m_rangeAutoStepRules[8].Value = RangeAutoStepMode.PercentOfPrevRBW;
                m_R9PPRBWTxtBox.Enabled = true;
                m_R9LogPTxtBox.Enabled = ((ScanType)m_scanType.Value == ScanType.Swept) ? false : true;
            }
            else
            {
                m_rangeAutoStepRules[8].Value = RangeAutoStepMode.LogPoints;
                m_R9PPRBWTxtBox.Enabled = true;
                m_R9LogPTxtBox.Enabled = true;
            }
        }

        /// <summary>
        /// Range 10 at index 9 follows the same rules.
        /// </summary>
        private void R10PPRBWRdBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (m_R10PPRBWRdBtn.Checked)
            {
                m_rangeAutoStepRules[9].Value = RangeAutoStepMode.PercentOfPrevRBW;
                m_R10PPRBWTxtBox.Enabled = true;
                m_R10LogPTxtBox.Enabled = ((ScanType)m_scanType.Value == ScanType.Swept) ? false : true;
            }
            else
            {
                m_rangeAutoStepRules[9].Value = RangeAutoStepMode.LogPoints;
                m_R10PPRBWTxtBox.Enabled = true;
                m_R10LogPTxtBox.Enabled = true;
            }
        }

        /// <summary>
        /// This mirrors the PPRBW handler for range 6: checked writes LogPoints and cleared writes
        /// PercentOfPrevRBW. It changes no text box state.
        /// </summary>
        private void R6LogPRdBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (m_R6LogPRdBtn.Checked)
            {
                m_rangeAutoStepRules[5].Value = RangeAutoStepMode.LogPoints;
            }
            else
            {
                m_rangeAutoStepRules[5].Value = RangeAutoStepMode.PercentOfPrevRBW;
            }
        }

        /// <summary>
        /// Range 7, index 6.
        /// </summary>
        private void R7LogPRdBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (m_R7LogPRdBtn.Checked)
            {
                m_rangeAutoStepRules[6].Value = RangeAutoStepMode.LogPoints;
            }
            else
            {
                m_rangeAutoStepRules[6].Value = RangeAutoStepMode.PercentOfPrevRBW;
            }
        }

        /// <summary>
        /// Range 8, index 7.
        /// </summary>
        private void R8LogPRdBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (m_R8LogPRdBtn.Checked)
            {
                m_rangeAutoStepRules[7].Value = RangeAutoStepMode.LogPoints;
            }
            else
            {
                m_rangeAutoStepRules[7].Value = RangeAutoStepMode.PercentOfPrevRBW;
            }
        }

        /// <summary>
        /// Range 9, index 8.
        /// </summary>
        private void R9LogPRdBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (m_R9LogPRdBtn.Checked)
            {
                m_rangeAutoStepRules[8].Value = RangeAutoStepMode.LogPoints;
            }
            else
            {
                m_rangeAutoStepRules[8].Value = RangeAutoStepMode.PercentOfPrevRBW;
            }
        }

        /// <summary>
        /// Range 10, index 9.
        /// </summary>
        private void R10LogPRdBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (m_R10LogPRdBtn.Checked)
            {
                m_rangeAutoStepRules[9].Value = RangeAutoStepMode.LogPoints;
            }
            else
            {
                m_rangeAutoStepRules[9].Value = RangeAutoStepMode.PercentOfPrevRBW;
            }
        }
        #endregion

        private void PanelFocusChanged(object sender, Agilent.SA.Application.PanelInfoCreatedEventArgs args)
        {
        }

        /// <summary>
        /// The work is queued onto the UI thread. Only while the current panel title is "Scan
        /// Table" or "Auto Rules" and the active function has input in progress does it call
        /// Previous on the panel base; otherwise it does nothing.
        /// </summary>
        private void ReFocusAfterValueChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new System.Windows.Forms.MethodInvoker(delegate()
            {
                // Panel titles are compared as exact strings, the same way the combo box handlers
                // recognise the Scan Table panel.
                if (
                    parentView.PanelBase.CurrentContext.Title == "Scan Table" ||
                    parentView.PanelBase.CurrentContext.Title == "Auto Rules")
                {
                    // InputInProgress is read from the active function at the moment the queued
                    // work runs.
                    if (parentView.PanelBase.ActiveFunction.InputInProgress())
                        parentView.PanelBase.Previous();
                }
            }));
        }

        /// <summary>
        /// Every character except Tab is marked as handled, so typing never edits the control this
        /// handler is attached to.
        /// </summary>
        private void IgnoreKeyStrokes(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar != (char)Keys.Tab)
                e.Handled = true;
        }

        /// <summary>
        /// Walks only this control's direct children. The type test is exact, so a subclass of
        /// ComboBox or TextBox loses its tab stop too, while plain combo and text boxes keep
        /// theirs.
        /// </summary>
        private void DisableTabStops()
        {
            foreach (Control aControl in Controls)
            {
                if ((aControl.GetType()) != typeof(ComboBox) && (aControl.GetType() != typeof(TextBox)))
                {
                    aControl.TabStop = false;
                }
            }
        }


        /// <summary>
        /// Copies the scan type and each range's auto step rule into the radio buttons for ranges 6
        /// to 10. Any rule other than PercentOfPrevRBW checks the LogP button.
        /// </summary>
        private void ConnectRadioButtons()
        {
            // if we are a swept SA, disable certain radio buttons
            if ((ScanType)m_scanType.Value == ScanType.Swept)
            {
                m_R6LogPRdBtn.Enabled = false;
                m_R7LogPRdBtn.Enabled = false;
                m_R8LogPRdBtn.Enabled = false;
                m_R9LogPRdBtn.Enabled = false;
                m_R10LogPRdBtn.Enabled = false;
            }

            else
            {
                // This branch is reached for any non-Swept type. Only Stepped enables the buttons,
                // so a third type would leave them disabled.
                m_R6LogPRdBtn.Enabled = ((ScanType)m_scanType.Value == ScanType.Stepped) ? true : false;
                m_R7LogPRdBtn.Enabled = ((ScanType)m_scanType.Value == ScanType.Stepped) ? true : false;
                m_R8LogPRdBtn.Enabled = ((ScanType)m_scanType.Value == ScanType.Stepped) ? true : false;
                m_R9LogPRdBtn.Enabled = ((ScanType)m_scanType.Value == ScanType.Stepped) ? true : false;
                m_R10LogPRdBtn.Enabled = ((ScanType)m_scanType.Value == ScanType.Stepped) ? true : false;
            }

            // Range 6 is index 5. The two buttons are always set explicitly to opposite states.
            if ((RangeAutoStepMode)m_rangeAutoStepRules[5].Value == RangeAutoStepMode.PercentOfPrevRBW)
            {
                m_R6PPRBWRdBtn.Checked = true;
                m_R6LogPRdBtn.Checked = false;
            }

            else
            {
                m_R6PPRBWRdBtn.Checked = false;
                m_R6LogPRdBtn.Checked = true;
            }

            // Range 7, index 6.
            if ((RangeAutoStepMode)m_rangeAutoStepRules[6].Value == RangeAutoStepMode.PercentOfPrevRBW)
            {
                m_R7PPRBWRdBtn.Checked = true;
                m_R7LogPRdBtn.Checked = false;
            }

            else
            {
                m_R7PPRBWRdBtn.Checked = false;
                m_R7LogPRdBtn.Checked = true;
            }

            // Range 8, index 7.
            if ((RangeAutoStepMode)m_rangeAutoStepRules[7].Value == RangeAutoStepMode.PercentOfPrevRBW)
            {
                m_R8PPRBWRdBtn.Checked = true;
                m_R8LogPRdBtn.Checked = false;
            }

            else
            {
                m_R8PPRBWRdBtn.Checked = false;
                m_R8LogPRdBtn.Checked = true;
            }

            // Range 9, index 8.
            if ((RangeAutoStepMode)m_rangeAutoStepRules[8].Value == RangeAutoStepMode.PercentOfPrevRBW)
            {
                m_R9PPRBWRdBtn.Checked = true;
                m_R9LogPRdBtn.Checked = false;
            }

            else
            {
                m_R9PPRBWRdBtn.Checked = false;
                m_R9LogPRdBtn.Checked = true;
            }

            // Range 10, index 9.
            if ((RangeAutoStepMode)m_rangeAutoStepRules[9].Value == RangeAutoStepMode.PercentOfPrevRBW)
            {
                m_R10PPRBWRdBtn.Checked = true;
                m_R10LogPRdBtn.Checked = false;
            }

            else
            {
                m_R10PPRBWRdBtn.Checked = false;
                m_R10LogPRdBtn.Checked = true;
            }
        }

        /// <summary>
        /// Copies ranges 6 to 10 (indices 5 to 9) into their check boxes: range on/off first, then
        /// the RBW, step and meas time auto modes.
        /// </summary>
        private void ConnectCheckBoxes()
        {
            // range enable/disable checkboxes
            m_Range6ChkBox.Checked = m_rangeState[5].Value;
            m_Range7ChkBox.Checked = m_rangeState[6].Value;
            m_Range8ChkBox.Checked = m_rangeState[7].Value;
            m_Range9ChkBox.Checked = m_rangeState[8].Value;
            m_Range10ChkBox.Checked = m_rangeState[9].Value;

            //range auto check boxes
            m_R6RBWAutoChkBox.Checked = m_rangeRBWMode[5].Value;
            m_R7RBWAutoChkBox.Checked = m_rangeRBWMode[6].Value;
            m_R8RBWAutoChkBox.Checked = m_rangeRBWMode[7].Value;
            m_R9RBWAutoChkBox.Checked = m_rangeRBWMode[8].Value;
            m_R10RBWAutoChkBox.Checked = m_rangeRBWMode[9].Value;

            // Step auto mode, indices 5 to 9.
            m_R6StepAutoChkBox.Checked = m_rangeStepMode[5].Value;
            m_R7StepAutoChkBox.Checked = m_rangeStepMode[6].Value;
            m_R8StepAutoChkBox.Checked = m_rangeStepMode[7].Value;
            m_R9StepAutoChkBox.Checked = m_rangeStepMode[8].Value;
            m_R10StepAutoChkBox.Checked = m_rangeStepMode[9].Value;

            // Meas time auto for ranges 6 to 10. This is the parameter the R10MeasTimeAutoChkBox
            // handler writes for range 10.
            m_R6MeasTimeAutoChkBox.Checked = m_rangeMeasTimeMode[5].Value;
            m_R7MeasTimeAutoChkBox.Checked = m_rangeMeasTimeMode[6].Value;
            m_R8MeasTimeAutoChkBox.Checked = m_rangeMeasTimeMode[7].Value;
            m_R9MeasTimeAutoChkBox.Checked = m_rangeMeasTimeMode[8].Value;
            m_R10MeasTimeAutoChkBox.Checked = m_rangeMeasTimeMode[9].Value;
        }
    }
}
