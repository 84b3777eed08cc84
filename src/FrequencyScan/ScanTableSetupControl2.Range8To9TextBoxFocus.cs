/*
 * Keeps the on-screen soft panel in step with whichever cell of ranges 8 and 9 gets keyboard
 * focus. Every handler first passes the event to FocusChanged and then writes its range number
 * into the shared m_selectedRange. Handlers that read the per-range arrays do so with
 * m_selectedRange.Value - 1, so range 8 uses slot 7 and range 9 uses slot 8. Scan-table cells
 * either page the open "Scan Table" context or open ScanTablePanelInfo on page 1 or 2, then point
 * parentView.ActiveFunction at that range's object and at a fixed InfoList entry. The step-rule
 * cells also write the range's auto-step mode and use RangeStepAutoRulesPanelInfo, while the
 * preamp cell only opens its panel.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public partial class ScanTableSetupControl2 : ResultControl
    {
        #region Event Handlers

        /// <summary>
        /// Makes range 8's step object the active function on page 2 of the scan table, with
        /// InfoList entry 10 as the active softkey; the scan-points handler uses that same entry.
        /// </summary>
        private void R8StepTxtBox_GotFocus(object sender, EventArgs e)
        {
            // FocusChanged runs while m_selectedRange still holds the range that was selected
            // before this focus event.
            FocusChanged(sender, e);
            // The array indexes below come from this value rather than from a literal: 8 - 1 gives
            // slot 7, so this assignment has to stay ahead of those reads.
            m_selectedRange.Value = 8;

            //Step Panel
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // Calls NextPage until CurrentPage equals 2; when page 2 is already showing, the
                // body never runs.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();

                // If the active function already holds m_rangeStep[7], neither the selection nor
                // the active softkey is reassigned.
                if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    // InfoList is read from CurrentContextInfo after paging, so entry 10 comes
                    // from the context as it stands on page 2. The explicit cast throws
                    // InvalidCastException if that entry is of another type.
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];

                }

            }
            else
            {
                // force panel to open
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                    new object[] { parentView }, pageToDisplay: 2));

                // These reads run after SetContext, so they see whatever context SetContext left
                // current rather than the one that was open when focus arrived.
                if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
                }
            }
        }

        /// <summary>
        /// Follows the same path as the step handler but places m_rangeScanPoints[7] in
        /// SelectedObject. Both handlers target page 2 and InfoList entry 10, so they differ only
        /// in the selected object.
        /// </summary>
        private void R8ScanPointsTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            // Slot 7 of m_rangeScanPoints is read below through this value.
            m_selectedRange.Value = 8;

            //Count Panel
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // Same paging rule as for step: the loop leaves the context on page 2 before
                // InfoList is read.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();

                // Skips reassignment when range 8's scan-points object is already selected, so
                // refocusing the same box changes nothing on the panel.
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];

                }

            }
            else
            {
                // force panel to open
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                    new object[] { parentView }, pageToDisplay: 2));

                // After SetContext opens the table on page 2, the same comparison decides whether
                // entry 10 becomes active.
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
                }
            }
        }

        /// <summary>
        /// Selects range 8's scan-time object on page 2 and uses InfoList entry 9, which the
        /// measure-time handler also uses, instead of the entry 10 used by step and scan points.
        /// </summary>
        private void R8ScanTimeTxtBox_GotFocus( object sender, EventArgs e )
        {
            // FocusChanged is notified first, as in every handler here, before any panel state
            // changes.
            FocusChanged(sender, e);
            m_selectedRange.Value = 8;

            // The title test is an exact, case-sensitive string comparison. Any other title,
            // including a differently cased one, takes the else branch and opens a new
            // ScanTablePanelInfo.
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // The context ends on page 2 here, and the InfoList read below depends on it.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();

                // m_selectedRange.Value - 1 is 7, so m_rangeScanTime needs at least eight entries.
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];

                }

            }
            else
            {
                // force panel to open
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                    new object[] { parentView }, pageToDisplay: 2));

                // This branch matches the paged branch: page 2, m_rangeScanTime[7], InfoList entry
                // 9.
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];
                }
            }
        }

        /// <summary>
        /// Selects range 8's measure-time object on page 2 and makes InfoList entry 9 the active
        /// softkey.
        /// </summary>
        private void R8MeasTimeTxtBox_GotFocus( object sender, EventArgs e )
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 8;

            // When "Scan Table" is already the context, the handler pages it to page 2 instead of
            // reopening it.
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();

                // The same reference check as the other cells keeps the existing selection when it
                // already matches slot 7.
                if (parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];

                }

            }
            else
            {
                // force panel to open
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                    new object[] { parentView }, pageToDisplay: 2));

                // The panel has just been opened on page 2, and entry 9 is taken from it only if
                // the selection changes.
                if (parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];
                }
            }
        }


        /// <summary>
        /// Selects range 8's attenuation object on page 2 and makes InfoList entry 12 the active
        /// softkey.
        /// </summary>
        private void R8AttenTxtBox_GotFocus(object sender, EventArgs e)
        {
            // FocusChanged sees the event before m_selectedRange is set to 8.
            FocusChanged(sender, e);
            m_selectedRange.Value = 8;

            //Attenuation Panel
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // Attenuation lives on page 2, like step and the time cells, so the loop stops at
                // page 2.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();

                // m_rangeAtten[7] is compared and assigned; the active softkey changes only when
                // the selection does.
                if (parentView.ActiveFunction.SelectedObject != m_rangeAtten[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeAtten[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[12];
                }

            }
            else
            {
                // force panel to open
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                    new object[] { parentView }, pageToDisplay: 2));

                // The fresh ScanTablePanelInfo is opened with pageToDisplay 2, so entry 12 is read
                // without any paging loop.
                if (parentView.ActiveFunction.SelectedObject != m_rangeAtten[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeAtten[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[12];
                }
            }            
        }

        /// <summary>
        /// Switches range 8's automatic step rule to PPRBW and puts m_rangePPRBW[7] in focus on the
        /// auto-rules panel. This panel is matched by Name, not Title, and no paging is done.
        /// </summary>
        private void R8PPRBWTxtBox_GotFocus(object sender, EventArgs e)
        {
            // The notification comes before the rule change below, so FocusChanged runs while the
            // rule still has its earlier value.
            FocusChanged(sender, e);
            m_selectedRange.Value = 8;

            // The mode is written on every focus, before the panel check, so merely entering this
            // box switches range 8's rule to PPRBW even when the panel is already open.
            m_rangeAutoStepRules[m_selectedRange.Value - 1].Value = RangeAutoStepMode.PPRBW;
            // The current context's Name is compared with this exact string; any other name
            // reopens the rules panel below.
            if (parentView.PanelBase.CurrentContext.Name == ("RangeStepAutoRulesPanelInfo"))
            {
                // Inside the open rules panel, the selection and InfoList entry 0 change only when
                // m_rangePPRBW[7] is not already selected.
                if (parentView.ActiveFunction.SelectedObject != m_rangePPRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangePPRBW[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[0];
                }
            }
            else
            {
                // The rules panel is opened with the string "PPRBW" and parentView as its
                // arguments, plus a positional 1.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeStepAutoRulesPanelInfo),
                    new object[] { "PPRBW", parentView }, 1));
                // Unlike the branch above, this branch assigns SelectedObject and entry 0 with no
                // comparison, so every reopen of the panel reassigns both.
                parentView.ActiveFunction.SelectedObject = m_rangePPRBW[m_selectedRange.Value - 1];
                parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                    (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[0];
            }
        }

        /// <summary>
        /// Mirrors the PPRBW handler for the LogP rule: it writes RangeAutoStepMode.LogP, selects
        /// m_rangeLogPercent[7] and uses InfoList entry 1.
        /// </summary>
        private void R8LogPTxtBox_GotFocus(object sender, EventArgs e)
        {
            // As in every handler, the shared focus notification runs before any field changes.
            FocusChanged(sender, e);
            m_selectedRange.Value = 8;

            //LogP Panel
            m_rangeAutoStepRules[m_selectedRange.Value - 1].Value = RangeAutoStepMode.LogP;
            // Compared by Name, the same as the PPRBW cell, so moving between the two rule boxes
            // keeps the panel open and changes only the selection.
            if (parentView.PanelBase.CurrentContext.Name == ("RangeStepAutoRulesPanelInfo"))
            {
                // When the rules panel is already current, entry 1 is activated only if range 8's
                // log-percent object is not already selected.
                if (parentView.ActiveFunction.SelectedObject != m_rangeLogPercent[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeLogPercent[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[1];
                }

            }
            else
            {
                // Opening passes "LogP" in place of "PPRBW"; the rest of the argument list matches
                // the PPRBW call.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeStepAutoRulesPanelInfo),
                    new object[] { "LogP", parentView }, 1));
                // SelectedObject and entry 1 are assigned without the comparison, right after the
                // panel is opened.
                parentView.ActiveFunction.SelectedObject = m_rangeLogPercent[m_selectedRange.Value - 1];
                parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                    (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[1];
            }
        }

        /// <summary>
        /// Opens the internal preamp panel for range 8 only when it is not already the current
        /// context. It reads no arrays and leaves the active function as it was.
        /// </summary>
        private void R8IntpreampComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 8;

            // The panel is matched by Name. When it already shows, focusing this box changes only
            // m_selectedRange.
            if (parentView.PanelBase.CurrentContext.Name != ("RangeInternalPreampPanelInfo"))
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeInternalPreampPanelInfo),
                    new object[] { parentView }));
            }
        }


        /// <summary>
        /// Selects range 9's start object on page 1 of the scan table and makes InfoList entry 3
        /// active. m_selectedRange.Value - 1 is 8 here, so m_rangeStart needs at least nine
        /// entries.
        /// </summary>
        private void R9StartTxtBox_GotFocus( object sender, EventArgs e )
        {
            FocusChanged(sender, e);
            // Range 9 is stored first; every slot below is read as 9 - 1 = 8.
            m_selectedRange.Value = 9;

            //Start Panel
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // This cell is on page 1, so NextPage is called until CurrentPage equals 1 rather
                // than 2.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                    parentView.PanelBase.CurrentContextInfo.NextPage();

                // If m_rangeStart[8] is already the selected object, the active softkey is left as
                // it is.
                if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[3];

                }

            }
            else
            {
                // force panel to open
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                    new object[] { parentView }, pageToDisplay: 1));

                // SetContext opened the table with pageToDisplay 1, so entry 3 is read from the
                // first page without paging.
                if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[3];
                }
            }


        }

        /// <summary>
        /// Selects range 9's stop object on page 1 and uses InfoList entry 4.
        /// </summary>
        private void R9StopTxtBox_GotFocus( object sender, EventArgs e )
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 9;

            //Stop Panel
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // Stop shares page 1 with start and RBW.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                    parentView.PanelBase.CurrentContextInfo.NextPage();

                // Only a different selected object causes entry 4 to become the active softkey.
                if (parentView.ActiveFunction.SelectedObject != m_rangeStop[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStop[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[4];

                }

            }
            else
            {
                // force panel to open
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                    new object[] { parentView }, pageToDisplay: 1));

                // Same check after the forced open on page 1, so focusing stop while another panel
                // is up lands directly on entry 4.
                if (parentView.ActiveFunction.SelectedObject != m_rangeStop[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStop[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[4];
                }
            }
        }

        /// <summary>
        /// Selects range 9's RBW object on page 1 and uses InfoList entry 5.
        /// </summary>
        private void R9RBWTxtBox_GotFocus( object sender, EventArgs e )
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 9;

            //RBW Panel

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // The loop leaves the context on page 1, where entry 5 is read.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                    parentView.PanelBase.CurrentContextInfo.NextPage();

                // m_rangeRBW[8] is compared before anything is assigned.
                if (parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[5];

                }

            }
            else
            {
                // force panel to open
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                    new object[] { parentView }, pageToDisplay: 1));

                // After opening on page 1, the same comparison guards the selection and entry 5.
                if (parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[5];
                }
            }
        }

        /// <summary>
        /// Range 9 counterpart of the range 8 step handler: page 2, m_rangeStep[8], InfoList entry
        /// 10.
        /// </summary>
        private void R9StepTxtBox_GotFocus( object sender, EventArgs e )
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 9;

            //Step Panel
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // Paging targets page 2, unlike the start, stop and RBW cells of this range, which
                // use page 1.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();

                // Slot 8 is range 9's entry; slot 7 belongs to range 8.
                if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];

                }

            }
            else
            {
                // force panel to open
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                    new object[] { parentView }, pageToDisplay: 2));

                // The opened panel shows page 2, so entry 10 is taken from that page.
                if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
                }

            }
        }

        /// <summary>
        /// Selects range 9's scan-points object, sharing page 2 and InfoList entry 10 with the step
        /// cell.
        /// </summary>
        private void R9ScanPointsTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 9;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // The context is brought to page 2 before entry 10 is read.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();

                // Nothing is reassigned when m_rangeScanPoints[8] is already selected.
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];

                }

            }
            else
            {
                // force panel to open
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                    new object[] { parentView }, pageToDisplay: 2));

                // The same guard is applied after the table is opened on page 2.
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
                }
            }
        }

        /// <summary>
        /// Selects range 9's scan-time object on page 2 with InfoList entry 9, the same entry the
        /// measure-time cell uses.
        /// </summary>
        private void R9ScanTimeTxtBox_GotFocus( object sender, EventArgs e )
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 9;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // The loop exits once CurrentPage equals 2.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();

                // m_rangeScanTime[8] is compared first, so refocusing the box leaves the panel
                // untouched.
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];

                }

            }
            else
            {
                // force panel to open
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                    new object[] { parentView }, pageToDisplay: 2));

                // After the forced open, entry 9 is assigned only if the selection changes.
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];
                }
            }
        }

        /// <summary>
        /// Selects range 9's measure-time object on page 2 with InfoList entry 9.
        /// </summary>
        private void R9MeasTimeTxtBox_GotFocus( object sender, EventArgs e )
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 9;

            // An open "Scan Table" context is reused and paged rather than replaced.
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();

                // m_rangeMeasTime[8] is compared before anything is assigned.
                if (parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];

                }

            }
            else
            {
                // force panel to open
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                    new object[] { parentView }, pageToDisplay: 2));

                // Same guard after SetContext: the selection and entry 9 change only together.
                if (parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];
                }
            }
        }

        /// <summary>
        /// Selects range 9's attenuation object on page 2 with InfoList entry 12.
        /// </summary>
        private void R9AttenTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 9;

            //Attenuation Panel
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // Attenuation is on page 2, so paging stops there.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();

                // A matching selection leaves entry 12 untouched.
                if (parentView.ActiveFunction.SelectedObject != m_rangeAtten[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeAtten[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[12];

                }

            }
            else
            {
                // force panel to open
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),
                    new object[] { parentView }, pageToDisplay: 2));

                // The same check runs once the table has been opened on page 2.
                if (parentView.ActiveFunction.SelectedObject != m_rangeAtten[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeAtten[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[12];
                }
            }
        }

        /// <summary>
        /// Switches range 9's automatic step rule to PPRBW and focuses m_rangePPRBW[8] on the
        /// auto-rules panel, matched by Name.
        /// </summary>
        private void R9PPRBWTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 9;

            // Written on every focus and before the panel check, so m_rangeAutoStepRules[8]
            // becomes PPRBW whichever branch follows.
            m_rangeAutoStepRules[m_selectedRange.Value - 1].Value = RangeAutoStepMode.PPRBW;
            // Only this exact Name string counts as the rules panel already being open.
            if (parentView.PanelBase.CurrentContext.Name == ("RangeStepAutoRulesPanelInfo"))
            {
                // When the panel is open, entry 0 becomes active only if m_rangePPRBW[8] is not
                // already selected.
                if (parentView.ActiveFunction.SelectedObject != m_rangePPRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangePPRBW[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[0];
                }

            }
            else
            {
                // Opens the rules panel with "PPRBW" and parentView, the same arguments as range
                // 8, since the range is carried by m_selectedRange rather than by the call.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeStepAutoRulesPanelInfo),
                    new object[] { "PPRBW", parentView }, 1));
                // Assigned without the comparison because the panel was just opened; InfoList
                // entry 0 is read from it afterwards.
                parentView.ActiveFunction.SelectedObject = m_rangePPRBW[m_selectedRange.Value - 1];
                parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                    (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[0];
            }
        }
        #endregion
    }
}
