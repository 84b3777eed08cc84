/*
 * Moves the instrument's soft-key panel to match whichever scan-table editor control gains
 * keyboard focus, so that editing a cell on screen and editing through the soft keys stay on the
 * same range and parameter. Each handler follows the same steps: it calls FocusChanged, stores the
 * 1-based range number in m_selectedRange, and then checks parentView.PanelBase.CurrentContext. If
 * the right panel is already showing, the handler only pages or reselects it; otherwise it
 * activates the panel with SetContext. Where a numeric parameter is involved, the handler also
 * points ActiveFunction.SelectedObject at that range's entry in a per-range array and makes the
 * soft key at a fixed InfoList index the active function.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public partial class ScanTableSetupControl : ResultControl
    {
        #region Event Handlers

        #region R4 Event Handlers
        /// <summary>
        /// Runs when range 4's log-percent box gets focus. It forces range 4's auto-step rule to
        /// LogPercent and shows the step auto-rules panel with range 4's log-percent value as the
        /// active function.
        /// </summary>
        private void R4LogPTxtBox_GotFocus(object sender, EventArgs e)
        {
            // FocusChanged is called first, before any panel state changes, in every handler here.
            FocusChanged(sender, e);
            // Range numbers are 1-based, and each array lookup below subtracts 1. Range 4
            // therefore reads index 3 of m_rangeAutoStepRules and m_rangeLogPercent.
            m_selectedRange.Value = 4;
            // Focusing this box switches range 4 to the log-percent rule as a side effect, even if
            // the user only tabs through it without typing.
            m_rangeAutoStepRules[m_selectedRange.Value - 1].Value = RangeAutoStepMode.LogPercent;
            // This check compares the context's Name. The scan-table handlers further down compare
            // Title against "Scan Table" instead.
            if (parentView.PanelBase.CurrentContext.Name == "RangeStepAutoRulesPanelInfo")
            {
                // When the auto-rules panel is already up and already targets this value, nothing
                // is reassigned, so refocusing the same box leaves the active soft key alone.
                if (parentView.ActiveFunction.SelectedObject != m_rangeLogPercent[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeLogPercent[m_selectedRange.Value - 1];
                    // InfoList index 1 is the soft key paired with the log-percent value. The
                    // PPRBW handlers use index 0 of the same panel.
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[1];
                }
            }
            else
            {
                // The activation info carries the tag "LogP" and the parent view, plus the number
                // 1 as a third argument. The PPRBW handler passes "PPRBW" in the same slot.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeStepAutoRulesPanelInfo), new object[] { "LogP", parentView }, 1));
                // After a fresh SetContext, the selected object and active function are assigned
                // without comparing first, because the panel has just been rebuilt.
                parentView.ActiveFunction.SelectedObject = m_rangeLogPercent[m_selectedRange.Value - 1];
                parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[1];
            }
        }

        /// <summary>
        /// Range 4's internal preamp combo box only switches the panel. No active function or
        /// selected object is set, so the combo box itself carries the edit.
        /// </summary>
        private void R4IntpreampComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 4;
            // SetContext runs only when the current context Name differs, so repeated focus on
            // preamp boxes does not re-create the panel.
            if (parentView.PanelBase.CurrentContext.Name != "RangeInternalPreampPanelInfo")
            {
                // This constructor overload has no third argument, unlike the scan-table and
                // auto-rules activations elsewhere in this file.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeInternalPreampPanelInfo), new object[] { parentView }));
            }
        }

        /// <summary>
        /// Focus on range 5's start box selects m_rangeStart[4] on the "Scan Table" panel. It uses
        /// InfoList index 3, on the page numbered 1.
        /// </summary>
        private void R5StartTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 5;
            // A match on the Title means the scan-table panel is already active. The handler then
            // only needs to reach the right page instead of rebuilding the panel.
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // The handler steps forward with NextPage until CurrentPage equals 1. The
                // first-page fields (start, stop, RBW) target page 1, and the second-page fields
                // (step, points, times, attenuation) target page 2.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                // The comparison uses reference inequality on the selected object. For example, if
                // m_rangeStart[4] is already selected from an earlier focus, the active function
                // is left unchanged.
                if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
                    // The soft key at InfoList index 3 becomes the active function for start. The
                    // range 1 check box handler below uses the same index.
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[3];
                }
            }
            else
            {
                // The third argument, 1, is the same page number the other branch advances to, so
                // both paths end on the same page.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 1));
                // Unlike the auto-rules handlers, this one still compares the selected object
                // after a fresh SetContext, so an unchanged selection is not reassigned.
                if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[3];
                }
            }
        }

        /// <summary>
        /// Range 5 stop follows the same pattern as start on page 1, but selects m_rangeStop[4] and
        /// the soft key at InfoList index 4.
        /// </summary>
        private void R5StopTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 5;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // Paging goes forward only, by repeated NextPage calls, until CurrentPage reaches
                // 1.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if (parentView.ActiveFunction.SelectedObject != m_rangeStop[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStop[m_selectedRange.Value - 1];
                    // Start, stop and RBW on page 1 use InfoList indices 3, 4 and 5 respectively.
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[4];
                }
            }
            else
            {
                // The panel is activated on page 1, matching the paging target used when "Scan
                // Table" is already the title.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 1));
                if (parentView.ActiveFunction.SelectedObject != m_rangeStop[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStop[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[4];
                }
            }
        }

        /// <summary>
        /// Range 5's RBW box selects m_rangeRBW[4] with the soft key at InfoList index 5 on page 1.
        /// R1RBWAutoChkBox below uses the same array and index for range 1.
        /// </summary>
        private void R5RBWTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 5;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if (parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
                    // Index 5 is shared with the range 1 RBW auto check box handler, so both edit
                    // RBW through one soft key.
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[5];
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 1));
                if (parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[5];
                }
            }
        }

        /// <summary>
        /// Range 5's step box moves to page 2 and selects m_rangeStep[4] with the soft key at
        /// InfoList index 10.
        /// </summary>
        private void R5StepTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 5;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // Page 2 is the target for step, scan points, scan time, measurement time and
                // attenuation.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    // InfoList index 10 is also what R5ScanPointsTxtBox_GotFocus assigns, so step
                    // and scan points share one active soft key slot.
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
                }
            }
            else
            {
                // The third argument is 2 here, matching the page-2 loop target above.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));
                if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
                }
            }
        }

        /// <summary>
        /// Range 5's scan points box selects m_rangeScanPoints[4] on page 2 with the soft key at
        /// InfoList index 10.
        /// </summary>
        private void R5ScanPointsTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 5;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
                    // The selected object differs from the step handler's (m_rangeScanPoints
                    // rather than m_rangeStep), while the active-function index is the same 10.
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
                }
            }
        }

        /// <summary>
        /// Range 5's scan time box selects m_rangeScanTime[4] on page 2 with the soft key at
        /// InfoList index 9.
        /// </summary>
        private void R5ScanTimeTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 5;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
                    // Index 9 is shared with the measurement time handler below, and only the
                    // selected object differs between them.
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];
                }
            }
        }

        /// <summary>
        /// Range 5's measurement time box selects m_rangeMeasTime[4] on page 2 with the soft key at
        /// InfoList index 9.
        /// </summary>
        private void R5MeasTimeTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 5;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if (parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
                    // Scan time and measurement time both land on InfoList index 9, and each keeps
                    // its own per-range array.
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));
                if (parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];
                }
            }
        }

        /// <summary>
        /// Range 5's attenuation box selects m_rangeAtten[4] on page 2 with the soft key at
        /// InfoList index 12.
        /// </summary>
        private void R5AttenTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 5;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if (parentView.ActiveFunction.SelectedObject != m_rangeAtten[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeAtten[m_selectedRange.Value - 1];
                    // Index 12 is the highest InfoList index used in this file.
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[12];
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));
                if (parentView.ActiveFunction.SelectedObject != m_rangeAtten[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeAtten[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[12];
                }
            }
        }

        /// <summary>
        /// Focus on range 5's PPRBW box forces range 5's auto-step rule to PrePreSelectorRBW. It
        /// then shows the auto-rules panel with m_rangePPRBW[4] active.
        /// </summary>
        private void R5PPRBWTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 5;
            // The rule is written before the panel check, so it changes whether or not the panel
            // switches. Range 5 maps to index 4.
            m_rangeAutoStepRules[m_selectedRange.Value - 1].Value = RangeAutoStepMode.PrePreSelectorRBW;
            // As with log-percent, the auto-rules panel is recognised by its Name
            // "RangeStepAutoRulesPanelInfo".
            if (parentView.PanelBase.CurrentContext.Name == "RangeStepAutoRulesPanelInfo")
            {
                if (parentView.ActiveFunction.SelectedObject != m_rangePPRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangePPRBW[m_selectedRange.Value - 1];
                    // InfoList index 0 belongs to the PPRBW value, and index 1 to log-percent.
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[0];
                }
            }
            else
            {
                // The "PPRBW" tag goes in the same argument position where the log-percent
                // handlers pass "LogP".
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeStepAutoRulesPanelInfo), new object[] { "PPRBW", parentView }, 1));
                parentView.ActiveFunction.SelectedObject = m_rangePPRBW[m_selectedRange.Value - 1];
                parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[0];
            }
        }

        /// <summary>
        /// This is the same as the range 4 log-percent handler, but range 5 reads index 4 of
        /// m_rangeAutoStepRules and m_rangeLogPercent.
        /// </summary>
        private void R5LogPTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 5;
            // Focus alone switches range 5 to the LogPercent rule, replacing PrePreSelectorRBW if
            // the PPRBW box set that earlier.
            m_rangeAutoStepRules[m_selectedRange.Value - 1].Value = RangeAutoStepMode.LogPercent;
            if (parentView.PanelBase.CurrentContext.Name == "RangeStepAutoRulesPanelInfo")
            {
                if (parentView.ActiveFunction.SelectedObject != m_rangeLogPercent[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeLogPercent[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[1];
                }
            }
            else
            {
                // Activation uses the "LogP" tag and 1, followed by unconditional assignment of
                // the selected object and InfoList index 1.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeStepAutoRulesPanelInfo), new object[] { "LogP", parentView }, 1));
                parentView.ActiveFunction.SelectedObject = m_rangeLogPercent[m_selectedRange.Value - 1];
                parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[1];
            }
        }

        /// <summary>
        /// Range 5's preamp combo box only ensures the internal preamp panel is showing, and
        /// selects no active function.
        /// </summary>
        private void R5IntpreampComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 5;
            // The panel is matched by Name, so focus moving between preamp boxes of different
            // ranges keeps the existing panel and only updates m_selectedRange.
            if (parentView.PanelBase.CurrentContext.Name != "RangeInternalPreampPanelInfo")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeInternalPreampPanelInfo), new object[] { parentView }));
            }
        }
        #endregion
        #region Common

        #region RFInput
        /// <summary>
        /// The RF input combo boxes for ranges 1 to 10 each store their range number and show the
        /// RF input panel. None of them selects an active function.
        /// </summary>
        private void R1InputComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);

            // Range 1 is stored as 1, so any index derived from it elsewhere reads element 0.
            m_selectedRange.Value = 1;
            // The Name check keeps the RF input panel from being re-created when focus moves
            // between input combo boxes.
            if (parentView.PanelBase.CurrentContext.Name != "RangeRFInputPanelInfo")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeRFInputPanelInfo), new object[] { parentView }));
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeRFInputPanelInfo), new object[] { parentView }));
            }
        }

        /// <summary>
        /// Range 2's input combo box uses the same steps, storing 2 as the selected range.
        /// </summary>
        private void R2InputComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 2;
            if (parentView.PanelBase.CurrentContext.Name != "RangeRFInputPanelInfo")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeRFInputPanelInfo), new object[] { parentView }));
            }
        }

        /// <summary>
        /// Range 3's input combo box stores 3 and reuses the RF input panel if it is already
        /// current.
        /// </summary>
        private void R3InputComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 3;
            if (parentView.PanelBase.CurrentContext.Name != "RangeRFInputPanelInfo")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeRFInputPanelInfo), new object[] { parentView }));
            }
        }

        /// <summary>
        /// Range 4's input combo box stores 4 and reuses the RF input panel if it is already
        /// current.
        /// </summary>
        private void R4InputComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 4;
            if (parentView.PanelBase.CurrentContext.Name != "RangeRFInputPanelInfo")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeRFInputPanelInfo), new object[] { parentView }));
            }
        }

        /// <summary>
        /// Range 5's input combo box stores 5 and reuses the RF input panel if it is already
        /// current.
        /// </summary>
        private void R5InputComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 5;
            if (parentView.PanelBase.CurrentContext.Name != "RangeRFInputPanelInfo")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeRFInputPanelInfo), new object[] { parentView }));
            }
        }

        /// <summary>
        /// Range 6's input combo box stores 6. Only the input combo boxes in this file reach ranges
        /// above 5.
        /// </summary>
        private void R6InputComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 6;
            if (parentView.PanelBase.CurrentContext.Name != "RangeRFInputPanelInfo")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeRFInputPanelInfo), new object[] { parentView }));
            }
        }

        /// <summary>
        /// Range 7's input combo box stores 7 and activates the RF input panel only when another
        /// context is showing.
        /// </summary>
        private void R7InputComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 7;
            if (parentView.PanelBase.CurrentContext.Name != "RangeRFInputPanelInfo")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeRFInputPanelInfo), new object[] { parentView }));
            }
        }

        /// <summary>
        /// Range 8's input combo box stores 8 and activates the RF input panel only when another
        /// context is showing.
        /// </summary>
        private void R8InputComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 8;
            if (parentView.PanelBase.CurrentContext.Name != "RangeRFInputPanelInfo")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeRFInputPanelInfo), new object[] { parentView }));
            }
        }

        /// <summary>
        /// Range 9's input combo box stores 9 and activates the RF input panel only when another
        /// context is showing.
        /// </summary>
        private void R9InputComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 9;
            if (parentView.PanelBase.CurrentContext.Name != "RangeRFInputPanelInfo")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeRFInputPanelInfo), new object[] { parentView }));
            }
        }

        /// <summary>
        /// Range 10's input combo box stores 10, the highest range number written in this file,
        /// which maps to index 9 of any per-range array.
        /// </summary>
        private void R10InputComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 10;
            if (parentView.PanelBase.CurrentContext.Name != "RangeRFInputPanelInfo")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeRFInputPanelInfo), new object[] { parentView }));
            }
        }
        #endregion

        #region Range1
        /// <summary>
        /// Focus on range 1's check box brings up the "Scan Table" panel on page 1, with range 1's
        /// start value selected.
        /// </summary>
        private void Range1ChkBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 1;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                // The check box handler selects m_rangeStart[0] and the soft key at InfoList index
                // 3, the same pair that the start box handlers use for their own range.
                if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[3];
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 1));
                if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[3];
                }
            }
        }

        /// <summary>
        /// Focus on range 1's RBW auto check box brings up page 1 of the scan table, with
        /// m_rangeRBW[0] and the soft key at InfoList index 5 active.
        /// </summary>
        private void R1RBWAutoChkBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 1;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                // If RBW for range 1 is already the selected object, the active function is left
                // as it is, even after paging.
                if (parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[5];
                }
            }
            else
            {
                // When another panel is showing, the scan table is activated directly on page 1
                // before the RBW selection is checked.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 1));
                if (parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[5];
                }
            }
        }
        #endregion
        #endregion
        #endregion Event Handlers
    }
}
