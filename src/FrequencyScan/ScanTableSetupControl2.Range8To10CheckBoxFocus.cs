/*
 * Keeps the soft-key panel and its active function in step with the per-range check boxes on this
 * scan table setup control, and copies check-box states into the per-range settings. Each GotFocus
 * handler for ranges 8 to 10 first calls FocusChanged, then stores the range number in
 * m_selectedRange. It then brings the ScanTablePanelInfo context to a fixed page: page 1 for start
 * and RBW, page 2 for step, measure time, scan points and scan time, and page 3 for attenuation
 * and preamp. Most handlers that stop on page 1 or 2 then point the active function at that
 * range's entry in the matching array. The CheckedChanged handlers for ranges 6 to 10 write a
 * box's Checked value into the element at index range number minus one of the matching state or
 * auto-mode array.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.GpsaTypes;

using SourceGrid;
using System.Windows.Forms.Integration;

namespace Agilent.SA.Measurements.FrequencyScan
{
	public partial class ScanTableSetupControl2 : Agilent.SA.Application.Controls.ResultControl
    {
        #region everything else
         /// <summary>
         /// Focus on range 8's attenuation auto box selects range 8 and shows page 3 of the scan
         /// table soft keys. Unlike the page 1 and 2 handlers, it does not change the active
         /// function's selected object.
         /// </summary>
         private void R8AttenAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            // Runs before the range and page change, so whatever FocusChanged does happens while
            // the old range and page are still current.
            FocusChanged(sender, e);

            // One-based range number. The handlers below that read the per-range arrays subtract
            // one from it, so they depend on this assignment coming first.
            m_selectedRange.Value = 8;

            // When the scan table context is already showing, the handler changes pages within it.
            // Otherwise the handler activates that context on the target page. Matching is by the
            // exact title text, so a context with any other title takes the SetContext branch.
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // Steps forward one page at a time and stops only once CurrentPage equals 3. It
                // does nothing if page 3 is already showing, and it assumes NextPage will reach
                // page 3.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
            else
            {
                // Builds a new activation for ScanTablePanelInfo, passing the parent view as its
                // one argument and 3 as the page to open.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 3));
            }
        }

        /// <summary>
        /// Same as the range 8 attenuation handler: it selects range 8 and shows soft-key page 3,
        /// leaving the active function alone.
        /// </summary>
        private void R8PreampAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);

            m_selectedRange.Value = 8;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 3));
            }
        }

        /// <summary>
        /// Focus on range 9's enable box selects range 9, shows page 1 and makes range 9's start
        /// value the active function. For example, with m_selectedRange at 9 the handler reads
        /// m_rangeStart[8].
        /// </summary>
        private void Range9ChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);

            m_selectedRange.Value = 9;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                // The selection and active soft key change only when the selected object differs
                // from this range's start entry. Focusing the same box again therefore leaves the
                // current active function as it is.
                if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
                    // Entry 3 of the current context's info list is cast to an active-function
                    // soft key and made active; the page 1 start handlers always use this slot.
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[3];
                }
            }
            else
            {
                // After SetContext, CurrentContextInfo below refers to the newly activated
                // context, so the InfoList lookup reads from it and not from the context that was
                // showing before.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 1));

                if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[3];
                }
            }
        }

        /// <summary>
        /// Range 9's RBW auto box: selects range 9, shows page 1 and makes m_rangeRBW[8] the
        /// selected object, with entry 5 of the info list as the active soft key.
        /// </summary>
        private void R9RBWAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);

            m_selectedRange.Value = 9;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                // As with the start handlers, the RBW entry is compared first so that an
                // already-selected RBW value is not reassigned.
                if (parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
                    // The page 1 RBW handlers always use slot 5, while the start handlers on the
                    // same page use slot 3.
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
        /// Range 9's step auto box: selects range 9, shows page 2 and selects m_rangeStep[8] as the
        /// active function's object.
        /// </summary>
        private void R9StepAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);

            m_selectedRange.Value = 9;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    // Step uses slot 10 of the page 2 info list, the same slot the scan points
                    // handlers use. Measure time and scan time both use slot 9.
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));
                if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
                }
            }
        }

        /// <summary>
        /// Range 9's measure time auto box: selects range 9, shows page 2 and selects
        /// m_rangeMeasTime[8].
        /// </summary>
        private void R9MeasTimeAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);

            m_selectedRange.Value = 9;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if (parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
                    // Slot 9 of the page 2 info list becomes the active soft key for measure time.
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
        /// Range 9's scan points auto box: selects range 9, shows page 2 and selects
        /// m_rangeScanPoints[8], with slot 10 as the active soft key.
        /// </summary>
        private void R9ScanPointsAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);

            m_selectedRange.Value = 9;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
                    // The scan points handlers set the same slot 10 soft key that the step
                    // handlers set; only the selected object differs.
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
        /// Range 9's scan time auto box: selects range 9, shows page 2 and selects
        /// m_rangeScanTime[8], with slot 9 as the active soft key.
        /// </summary>
        private void R9ScanTimeAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);

            m_selectedRange.Value = 9;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
                    // Scan time shares slot 9 with measure time. The handler tells them apart only
                    // by the object it puts into SelectedObject.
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
        /// Range 9's attenuation auto box: sets range 9 and brings up page 3 without touching the
        /// active function's selection.
        /// </summary>
        private void R9AttenAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);

            m_selectedRange.Value = 9;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 3));
            }
        }

        /// <summary>
        /// Range 9's preamp auto box: like the attenuation handler, it sets range 9 and shows page
        /// 3 only.
        /// </summary>
        private void R9PreampAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);

            m_selectedRange.Value = 9;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 3));
            }
        }

        /// <summary>
        /// Range 10's enable box: selects range 10 and shows page 1. With m_selectedRange at 10,
        /// the start array is read at index 9, so that array needs at least ten elements.
        /// </summary>
        private void Range10ChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);

            m_selectedRange.Value = 10;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                // Reads the start entry for range 10 both in the comparison and in the assignment.
                // Both reads use the m_selectedRange value set above.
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
        /// Range 10's RBW auto box: selects range 10, page 1, m_rangeRBW[9] and soft-key slot 5.
        /// </summary>
        private void R10RBWAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);

            m_selectedRange.Value = 10;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if (parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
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
        /// Range 10's step auto box: selects range 10, page 2, m_rangeStep[9] and soft-key slot 10.
        /// </summary>
        private void R10StepAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);

            m_selectedRange.Value = 10;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));
                if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
                }
            }
        }

        /// <summary>
        /// Range 10's measure time auto box: selects range 10, page 2, m_rangeMeasTime[9] and
        /// soft-key slot 9.
        /// </summary>
        private void R10MeasTimeAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);

            m_selectedRange.Value = 10;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if (parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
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
        /// Range 10's scan points auto box: selects range 10, page 2, m_rangeScanPoints[9] and
        /// soft-key slot 10.
        /// </summary>
        private void R10ScanPointsAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);

            m_selectedRange.Value = 10;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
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
        /// Range 10's scan time auto box: selects range 10, page 2, m_rangeScanTime[9] and soft-key
        /// slot 9.
        /// </summary>
        private void R10ScanTimeAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);

            m_selectedRange.Value = 10;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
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
        /// Range 10's attenuation auto box: sets range 10 and shows page 3; no active-function
        /// change follows.
        /// </summary>
        private void R10AttenAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);

            m_selectedRange.Value = 10;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 3));
            }
        }

        /// <summary>
        /// Range 10's preamp auto box: sets range 10 and shows page 3, the same as the attenuation
        /// handler.
        /// </summary>
        private void R10PreampAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);

            m_selectedRange.Value = 10;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 3));
            }
        }

        /// <summary>
        /// Copies the range 6 enable box into the range state array. Range n maps to index n minus
        /// one, so range 6 writes element 5.
        /// </summary>
        private void Range6ChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            // Writes through the element's Value property rather than replacing the element, so
            // the object held at index 5 stays the same.
            m_rangeState[5].Value = m_Range6ChkBox.Checked;
        }

        /// <summary>
        /// Range 7's enable box writes element 6 of the range state array.
        /// </summary>
        private void Range7ChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            m_rangeState[6].Value = m_Range7ChkBox.Checked;
        }

        /// <summary>
        /// Range 8's enable box writes element 7 of the range state array.
        /// </summary>
        private void Range8ChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            m_rangeState[7].Value = m_Range8ChkBox.Checked;
        }

        /// <summary>
        /// Range 9's enable box writes element 8 of the range state array.
        /// </summary>
        private void Range9ChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            m_rangeState[8].Value = m_Range9ChkBox.Checked;
        }

        /// <summary>
        /// Range 10's enable box writes element 9, the highest index the handlers here use, so the
        /// range state array needs at least ten elements.
        /// </summary>
        private void Range10ChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            m_rangeState[9].Value = m_Range10ChkBox.Checked;
        }

        /// <summary>
        /// Checked on the range 6 RBW auto box is stored as the RBW auto mode for range 6, at index
        /// 5.
        /// </summary>
        private void R6RBWAutoChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            m_rangeRBWMode[5].Value = m_R6RBWAutoChkBox.Checked;
        }

        /// <summary>
        /// Range 7's RBW auto box writes the RBW mode at index 6.
        /// </summary>
        private void R7RBWAutoChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            m_rangeRBWMode[6].Value = m_R7RBWAutoChkBox.Checked;
        }

        /// <summary>
        /// Range 8's RBW auto box writes the RBW mode at index 7.
        /// </summary>
        private void R8RBWAutoChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            m_rangeRBWMode[7].Value = m_R8RBWAutoChkBox.Checked;
        }

        /// <summary>
        /// Range 9's RBW auto box writes the RBW mode at index 8; this runs on a checked change,
        /// separately from the GotFocus handler for the same box.
        /// </summary>
        private void R9RBWAutoChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            m_rangeRBWMode[8].Value = m_R9RBWAutoChkBox.Checked;
        }

        /// <summary>
        /// Range 10's RBW auto box writes the RBW mode at index 9.
        /// </summary>
        private void R10RBWAutoChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            m_rangeRBWMode[9].Value = m_R10RBWAutoChkBox.Checked;
        }

        /// <summary>
        /// Checked on the range 6 step auto box becomes the step auto mode at index 5.
        /// </summary>
        private void R6StepAutoChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            m_rangeStepMode[5].Value = m_R6StepAutoChkBox.Checked;
        }

        /// <summary>
        /// Range 7's step auto box writes the step mode at index 6.
        /// </summary>
        private void R7StepAutoChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            m_rangeStepMode[6].Value = m_R7StepAutoChkBox.Checked;
        }

        /// <summary>
        /// Range 8's step auto box writes the step mode at index 7.
        /// </summary>
        private void R8StepAutoChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            m_rangeStepMode[7].Value = m_R8StepAutoChkBox.Checked;
        }

        /// <summary>
        /// Range 9's step auto box writes the step mode at index 8.
        /// </summary>
        private void R9StepAutoChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            m_rangeStepMode[8].Value = m_R9StepAutoChkBox.Checked;
        }

        /// <summary>
        /// Range 10's step auto box writes the step mode at index 9.
        /// </summary>
        private void R10StepAutoChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            m_rangeStepMode[9].Value = m_R10StepAutoChkBox.Checked;
        }

        /// <summary>
        /// Checked on the range 6 measure time auto box becomes the measure time auto mode at index
        /// 5.
        /// </summary>
        private void R6MeasTimeAutoChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            m_rangeMeasTimeMode[5].Value = m_R6MeasTimeAutoChkBox.Checked;
        }

        /// <summary>
        /// Range 7's measure time auto box writes the measure time mode at index 6.
        /// </summary>
        private void R7MeasTimeAutoChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            m_rangeMeasTimeMode[6].Value = m_R7MeasTimeAutoChkBox.Checked;
        }

        /// <summary>
        /// Range 8's measure time auto box writes the measure time mode at index 7.
        /// </summary>
        private void R8MeasTimeAutoChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            m_rangeMeasTimeMode[7].Value = m_R8MeasTimeAutoChkBox.Checked;
        }

        /// <summary>
        /// Range 9's measure time auto box writes the measure time mode at index 8.
        /// </summary>
        private void R9MeasTimeAutoChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            m_rangeMeasTimeMode[8].Value = m_R9MeasTimeAutoChkBox.Checked;
        }        

        #endregion
	}

}
