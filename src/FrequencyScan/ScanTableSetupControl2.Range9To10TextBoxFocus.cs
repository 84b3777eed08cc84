/*
 * Routes keyboard focus on the scan-table setup grid to the matching softkey panel and active
 * function for ranges 6 to 10. Each GotFocus handler first calls FocusChanged, then writes its
 * range number into the shared m_selectedRange. That number, minus one, indexes the per-range
 * parameter arrays (m_rangeStart, m_rangeRBW, m_rangeStep and so on), so range 10 reads element 9.
 * The handler then either reuses the softkey context already on screen, paging it to the right
 * page, or activates a new one with SetContext. Last, it points parentView.ActiveFunction and the
 * context's ActiveFunction softkey at that range's parameter, so the front panel edits the cell
 * the user focused.
 */
using Agilent.SA.NewApplicationFramework;
using System;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Framework;
using Agilent.SA.Application;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public partial class ScanTableSetupControl2 : ResultControl
    {

        /// <summary>
        /// Selects range 9's log-percent step value. It also switches the range's auto-step rule to
        /// LogPercent, so focusing this box changes the stored mode as well as the softkeys.
        /// </summary>
        private void R9LogPTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            // Must be set before the array lookups below, which all use m_selectedRange.Value - 1,
            // giving index 8 here.
            m_selectedRange.Value = 9;
            // The rule is written before the panel is shown, so the auto-rules panel opens with
            // LogPercent already chosen for this range.
            m_rangeAutoStepRules[m_selectedRange.Value - 1].Value = RangeAutoStepMode.LogPercent;
            // This test uses the context Name, not the Title that the scan-table handlers compare,
            // because the check is for the auto-rules panel type.
            if (parentView.PanelBase.CurrentContext.Name == "RangeStepAutoRulesPanelInfo")
            {
                // Reassigns only when the selection differs, so focusing the same box twice does
                // not reset the active function.
                if (parentView.ActiveFunction.SelectedObject != m_rangeLogPercent[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeLogPercent[m_selectedRange.Value - 1];
                    // Softkey 1 of the auto-rules panel is bound to the log-percent value; the
                    // PPRBW handlers use softkey 0 of the same panel.
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[1];
                }
            }
            else
            {
                // Opens the auto-rules panel with the "LogP" argument and page 1. SetContext must
                // run first, because the InfoList cast below reads the context it has just made
                // current.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeStepAutoRulesPanelInfo), new object[] {
                    "LogP",
                    parentView
                }, 1));
                // This branch assigns without comparing first, since the panel was just replaced.
                parentView.ActiveFunction.SelectedObject = m_rangeLogPercent[m_selectedRange.Value - 1];
                parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[1];
            }

        }

        /// <summary>
        /// Range 9's internal-preamp combo box only brings up the preamp panel. It does not set
        /// ActiveFunction.SelectedObject, so the active function stays as it was.
        /// </summary>
        private void R9IntpreampComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 9;
            // Skips SetContext when the preamp panel is already current, which avoids rebuilding
            // it on every focus change inside that column.
            if (parentView.PanelBase.CurrentContext.Name != "RangeInternalPreampPanelInfo")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeInternalPreampPanelInfo), new object[] {
                    parentView
                }));
            }
        }

        /// <summary>
        /// Range 10 start frequency: page 1 of the scan-table panel, softkey 3, array index 9.
        /// </summary>
        private void R10StartTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 10;
            // A Title of "Scan Table" means the scan-table panel is already up, so the handler
            // only has to reach the right page.
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // Steps forward with NextPage until page 1 shows. This relies on NextPage reaching
                // page 1 at some point; if it never does, the loop does not end.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                // Compares against the range-10 element so that a repeat focus leaves the current
                // selection alone.
                if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
                    // The softkey index must match the page the loop reached: InfoList[3] is read
                    // while page 1 is current.
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[3];
                }
            }
            else
            {
                // The last argument, 1, asks for the panel to open on page 1, so no paging loop is
                // needed in this branch.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] {
                    parentView
                }, 1));

                // The object is compared again after SetContext, because activating the new
                // context may already have set the selection.
                if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[3];
                }
            }
        }

        /// <summary>
        /// Range 10 stop frequency: same flow as the start handler, but with m_rangeStop and
        /// softkey 4 on page 1.
        /// </summary>
        private void R10StopTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 10;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                // Reads m_rangeStop at index 9, which is valid only because m_selectedRange was
                // set to 10 just above.
                if (parentView.ActiveFunction.SelectedObject != m_rangeStop[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStop[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[4];
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] {
                    parentView
                }, 1));

                if (parentView.ActiveFunction.SelectedObject != m_rangeStop[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStop[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[4];
                }
            }
        }

        /// <summary>
        /// Range 10 resolution bandwidth: page 1, softkey 5, m_rangeRBW.
        /// </summary>
        private void R10RBWTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 10;
            // Any other context, including the auto-rules or input panels, falls through to the
            // else branch and is replaced by the scan-table panel.
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                if (parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[5];
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] {
                    parentView
                }, 1));

                if (parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[5];
                }
            }
        }

        /// <summary>
        /// Range 10 step size lives on page 2 of the scan-table panel and uses softkey 10.
        /// </summary>
        private void R10StepTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 10;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // Targets page 2 instead of 1. The softkey index below is only meaningful once
                // this page is current.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
                }
            }
            else
            {
                // Opens the scan-table panel directly on page 2, matching the page the other
                // branch pages to.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] {
                    parentView
                }, 2));

                if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
                }
            }
        }

        /// <summary>
        /// Range 10 scan points: page 2, softkey 10, m_rangeScanPoints.
        /// </summary>
        private void R10ScanPointsTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 10;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
                    // Uses softkey index 10 from the page-2 InfoList, the same index the step
                    // handler uses.
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] {
                    parentView
                }, 2));

                if (parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
                }
            }
        }

        /// <summary>
        /// Range 10 scan time: page 2, softkey 9, m_rangeScanTime.
        /// </summary>
        private void R10ScanTimeTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 10;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];
                }
            }
            else
            {
                // As in the other page-2 handlers, the page argument to SetContext and the target
                // of the paging loop are both 2.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] {
                    parentView
                }, 2));

                if (parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];
                }
            }
        }

        /// <summary>
        /// Range 10 measurement time: page 2, softkey 9, m_rangeMeasTime.
        /// </summary>
        private void R10MeasTimeTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 10;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                if (parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
                    // Softkey 9 on page 2 is also used by the scan-time handler.
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] {
                    parentView
                }, 2));

                if (parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];
                }
            }
        }

        /// <summary>
        /// Range 10 attenuation: page 2, softkey 12, m_rangeAtten.
        /// </summary>
        private void R10AttenTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 10;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                if (parentView.ActiveFunction.SelectedObject != m_rangeAtten[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeAtten[m_selectedRange.Value - 1];
                    // Index 12 is the highest softkey index used in this file, so the page-2
                    // InfoList must hold at least 13 entries.
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[12];
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] {
                    parentView
                }, 2));

                if (parentView.ActiveFunction.SelectedObject != m_rangeAtten[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeAtten[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[12];
                }
            }
        }

        /// <summary>
        /// Selects range 10's points-per-RBW value and sets its auto-step rule to RBWSpan, the
        /// counterpart of the LogPercent handlers.
        /// </summary>
        private void R10PPRBWTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 10;
            // The mode is written before the panel check, so it changes even when the auto-rules
            // panel is already current.
            m_rangeAutoStepRules[m_selectedRange.Value - 1].Value = RangeAutoStepMode.RBWSpan;
            if (parentView.PanelBase.CurrentContext.Name == "RangeStepAutoRulesPanelInfo")
            {
                if (parentView.ActiveFunction.SelectedObject != m_rangePPRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangePPRBW[m_selectedRange.Value - 1];
                    // Softkey 0 of the auto-rules panel belongs to the PPRBW value.
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[0];
                }
            }
            else
            {
                // The "PPRBW" string passed to the panel differs from the "LogP" string used by
                // the log-percent handlers; both open on page 1.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeStepAutoRulesPanelInfo), new object[] {
                    "PPRBW",
                    parentView
                }, 1));
                // Set straight after SetContext, without comparing, and before the softkey cast
                // that reads the new context.
                parentView.ActiveFunction.SelectedObject = m_rangePPRBW[m_selectedRange.Value - 1];
                parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[0];
            }
        }

        /// <summary>
        /// Range 10 log-percent value: the same as the range 9 handler, but with index 9 of
        /// m_rangeAutoStepRules and m_rangeLogPercent.
        /// </summary>
        private void R10LogPTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 10;
            // Switches range 10 to LogPercent. A later focus on the PPRBW box switches it back to
            // RBWSpan.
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
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeStepAutoRulesPanelInfo), new object[] {
                    "LogP",
                    parentView
                }, 1));
                parentView.ActiveFunction.SelectedObject = m_rangeLogPercent[m_selectedRange.Value - 1];
                parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[1];
            }

        }

        /// <summary>
        /// Range 10 preamp combo box: shows the preamp panel only and leaves the active function
        /// unchanged.
        /// </summary>
        private void R10IntpreampComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 10;
            if (parentView.PanelBase.CurrentContext.Name != "RangeInternalPreampPanelInfo")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeInternalPreampPanelInfo), new object[] {
                    parentView
                }));
            }
        }


        /// <summary>
        /// The RF-input combo boxes for ranges 6 to 10 share one pattern: record the range, then
        /// show the RF-input panel if it is not already current.
        /// </summary>
        private void R6InputComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 6;
            // Compared by Name, so moving between input boxes of different ranges keeps the same
            // panel and only m_selectedRange changes.
            if (parentView.PanelBase.CurrentContext.Name != "RangeRFInputPanelInfo")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeRFInputPanelInfo), new object[] {
                    parentView
                }));
            }
        }

        /// <summary>
        /// Range 7 input: m_selectedRange becomes 7. No parameter array is read here.
        /// </summary>
        private void R7InputComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 7;
            if (parentView.PanelBase.CurrentContext.Name != "RangeRFInputPanelInfo")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeRFInputPanelInfo), new object[] {
                    parentView
                }));
            }
        }

        /// <summary>
        /// Range 8 input: m_selectedRange becomes 8.
        /// </summary>
        private void R8InputComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 8;
            if (parentView.PanelBase.CurrentContext.Name != "RangeRFInputPanelInfo")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeRFInputPanelInfo), new object[] {
                    parentView
                }));
            }
        }

        /// <summary>
        /// Range 9 input: m_selectedRange becomes 9.
        /// </summary>
        private void R9InputComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 9;
            if (parentView.PanelBase.CurrentContext.Name != "RangeRFInputPanelInfo")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeRFInputPanelInfo), new object[] {
                    parentView
                }));
            }
        }

        /// <summary>
        /// Range 10 input: m_selectedRange becomes 10.
        /// </summary>
        private void R10InputComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 10;
            if (parentView.PanelBase.CurrentContext.Name != "RangeRFInputPanelInfo")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeRFInputPanelInfo), new object[] {
                    parentView
                }));
            }
        }

        /// <summary>
        /// Focusing range 6's enable check box selects that range's start frequency on page 1,
        /// softkey 3, so the front panel edits the start value.
        /// </summary>
        private void Range6ChkBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 6;
            // The same page-then-select flow as the start text box handlers, with index 5 into
            // m_rangeStart.
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[3];
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] {
                    parentView
                }, 1));

                if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[3];
                }
            }
        }

        /// <summary>
        /// Range 6's RBW auto check box selects the range's RBW value on page 1, softkey 5.
        /// Focusing it does not change the auto setting itself.
        /// </summary>
        private void R6RBWAutoChkBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 6;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                if (parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
                {
                    // m_rangeRBW[5] is the range-6 entry, since 6 - 1 = 5.
                    parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[5];
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] {
                    parentView
                }, 1));

                if (parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[5];
                }
            }

        }

        /// <summary>
        /// Range 6's step auto check box selects the range's step value on page 2, softkey 10.
        /// </summary>
        private void R6StepAutoChkBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 6;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // Page 2 is the target because the step softkey is not on page 1.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
                }
            }
            else
            {
                // Opens the scan-table panel on page 2 so that InfoList[10] below refers to the
                // step softkey.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] {
                    parentView
                }, 2));

                if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
                }
            }
        }
    }
}
