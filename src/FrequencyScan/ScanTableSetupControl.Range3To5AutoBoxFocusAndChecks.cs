/*
 * Focus and check handlers for the scan table setup control, covering the range 3 to 5 auto boxes,
 * the range 4 and 5 enable boxes, and several boxes whose state is copied into per-range
 * parameters. Each GotFocus handler first calls FocusChanged and then stores the one-based range
 * number in m_selectedRange. It then brings the "Scan Table" soft panel to a fixed page: it steps
 * forward with NextPage when that panel is already current, and otherwise activates a new
 * ScanTablePanelInfo context on that page. The handlers for pages 1 and 2 also point the active
 * function at the focused range's parameter and select a soft key by its InfoList index.
 * CheckedChanged handlers only write the box's Checked value into a boolean parameter at a
 * zero-based range index.
 */
using Agilent.SA.Application;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public partial class ScanTableSetupControl : Agilent.SA.Application.Controls.ResultControl
    {
        /// <summary>
        /// Handles focus on the range 3 scan-time auto box by selecting range 3, showing page 2 of
        /// the scan table panel and making range 3's scan-time parameter the active function.
        /// </summary>
        private void R3ScanTimeAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            // FocusChanged gets the same sender and arguments and runs before the selected range
            // or panel is touched, so it sees the state left by the previous focus.
            FocusChanged(sender, e);
            // The range number is stored one-based, and every array lookup below subtracts one. It
            // must be set before those lookups, because they read m_selectedRange.Value rather
            // than a constant.
            m_selectedRange.Value = 3;

            // The title check is an exact, case-sensitive string match. When it succeeds, the
            // panel already in place is paged rather than a new context being activated.
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // Advances one page per call until the current page is 2. If the panel already
                // shows page 2, the loop body never runs.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();

                // Only reassigns when the active function holds a different object, so focusing
                // the same box again leaves the active function and its soft key unchanged.
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1])
                {
                    // Example: with range 3 selected, the index is 3 - 1 = 2, which picks the
                    // third entry of m_rangeScanTime.
                    parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
                    // Makes the entry at index 9 of the current page's InfoList the active soft
                    // key. The cast requires that entry to implement IActiveFunctionSoftKeyInfo,
                    // and an entry that does not throws InvalidCastException.
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];

                }
            }
            else//make current context to psan tab page here
            {
                // When another context is showing, a new scan table context is set directly on
                // page 2, with parentView as its only constructor argument. This is the same page
                // the loop in the other branch seeks.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));
                // Repeats the selection step against the context just set, so InfoList[9] is read
                // from the newly activated panel's list.
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];

                }
            }
        }


        /// <summary>
        /// Range 3 attenuation auto focus selects range 3 and shows page 3. Unlike the page 1 and
        /// page 2 handlers, it leaves the active function and soft key as they were.
        /// </summary>
        private void R3AttenAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 3;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // The same stepping loop as elsewhere, with page 3 as the target.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
            }
            else
            { 
                // Opens the scan table context on page 3 when it is not already current.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 3));
            }
        }
        /// <summary>
        /// The range 3 preamp auto handler matches the attenuation handler: it sets range 3 and
        /// goes to page 3 without changing the active function.
        /// </summary>
        private void R3PreampAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 3;
            
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 3));
            }
        }

        /// <summary>
        /// Focus on the range 4 enable box goes to page 1 and makes range 4's start parameter the
        /// active function, with the soft key at InfoList index 3.
        /// </summary>
        private void Range4ChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);
            // Later lookups use index 4 - 1 = 3, the fourth entry of each per-range array.
            m_selectedRange.Value = 4;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                    parentView.PanelBase.CurrentContextInfo.NextPage();

                // Example: m_rangeStart[3] is compared with the current selection, and only a
                // different object triggers the reassignment below.
                if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[3];

                }
            }
            else//make current context to psan tab page here
            {
                // The page 1 activation used when the scan table context is not current, followed
                // by the same start-parameter selection.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 1));
                if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[3];

                }
            }
        }
        /// <summary>
        /// The range 4 RBW auto box goes to page 1, selects m_rangeRBW[3] and uses the soft key at
        /// InfoList index 5.
        /// </summary>
        private void R4RBWAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 4;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                    parentView.PanelBase.CurrentContextInfo.NextPage();

                // The index 5 soft key is set only together with a changed selected object, never
                // on its own.
                if (parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[5];

                }
            }
            else//make current context to psan tab page here
            {
                // Page 1 is opened directly, then m_rangeRBW[3] is selected against the new
                // context.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 1));
                if (parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[5];

                }
            }
        }
        /// <summary>
        /// The range 4 step auto box goes to page 2, selects m_rangeStep[3] and uses the soft key
        /// at InfoList index 10.
        /// </summary>
        private void R4StepAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 4;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();

                if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    // Index 10 is also used by the scan-points handlers, so step and scan-points
                    // focus resolve to the same soft-key position on page 2.
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];

                }
            }
            else//make current context to psan tab page here
            {
                // Opens page 2 directly when the scan table context is not current.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));
                if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];

                }
            }
        }
        /// <summary>
        /// The range 4 measurement-time auto box goes to page 2 and selects m_rangeMeasTime[3] with
        /// the soft key at index 9. This is the same index the scan-time handlers use.
        /// </summary>
        private void R4MeasTimeAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 4;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();

                if (parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
                    // The soft-key lookup happens after paging, so it indexes the InfoList of page
                    // 2.
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];

                }
            }
            else//make current context to psan tab page here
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
        /// The range 4 scan-points auto box goes to page 2, selects m_rangeScanPoints[3] and uses
        /// the soft key at index 10.
        /// </summary>
        private void R4ScanPointsAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 4;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();

                if (parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];

                }
            }
            else//make current context to psan tab page here
            {
                // Sets the scan table context on page 2, then applies the scan-points selection to
                // it.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];

                }
            }
        }
        /// <summary>
        /// The range 4 scan-time auto box follows the range 3 version, except that it reads
        /// m_rangeScanTime[3].
        /// </summary>
        private void R4ScanTimeAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 4;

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
            else//make current context to psan tab page here
            {
                // Page 2 activation for range 4 scan time when another context is showing.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];

                }
            }
        }


        /// <summary>
        /// The range 4 attenuation auto box sets range 4 and shows page 3 only, with no
        /// active-function change.
        /// </summary>
        private void R4AttenAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 4;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
            }
            else
            { 
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 3));
            }
        }
        /// <summary>
        /// The range 4 preamp auto box behaves like the attenuation box: it sets range 4 and shows
        /// page 3.
        /// </summary>
        private void R4PreampAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 4;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 3));
            }
        }

        /// <summary>
        /// Focus on the range 5 enable box shows page 1 and selects m_rangeStart[4], since 5 - 1 =
        /// 4, with the soft key at index 3.
        /// </summary>
        private void Range5ChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);
            // Setting 5 here makes every lookup in this method use index 4.
            m_selectedRange.Value = 5;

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
            else//make current context to psan tab page here
            {
                // Opens page 1 directly before selecting range 5's start parameter.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 1));
                if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[3];

                }
            }
        }
        /// <summary>
        /// The range 5 RBW auto box shows page 1, selects m_rangeRBW[4] and uses the soft key at
        /// index 5.
        /// </summary>
        private void R5RBWAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 5;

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
            else//make current context to psan tab page here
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
        /// The range 5 step auto box shows page 2, selects m_rangeStep[4] and uses the soft key at
        /// index 10.
        /// </summary>
        private void R5StepAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 5;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();

                if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];

                }
            }
            else//make current context to psan tab page here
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
        /// The range 5 measurement-time auto box shows page 2, selects m_rangeMeasTime[4] and uses
        /// the soft key at index 9.
        /// </summary>
        private void R5MeasTimeAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 5;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();

                if (parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];

                }
            }
            else//make current context to psan tab page here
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
        /// The range 5 scan-points auto box shows page 2, selects m_rangeScanPoints[4] and uses the
        /// soft key at index 10.
        /// </summary>
        private void R5ScanPointsAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 5;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();

                if (parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];

                }
            }
            else//make current context to psan tab page here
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
        /// The range 5 scan-time auto box shows page 2, selects m_rangeScanTime[4] and uses the
        /// soft key at index 9.
        /// </summary>
        private void R5ScanTimeAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 5;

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
            else//make current context to psan tab page here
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
        /// The range 5 attenuation auto box sets range 5 and shows page 3, with no active-function
        /// change.
        /// </summary>
        private void R5AttenAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 5;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
            }
            else
            { 
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 3));
            }
        }
        /// <summary>
        /// The range 5 preamp auto box sets range 5 and shows page 3, like the attenuation handler.
        /// </summary>
        private void R5PreampAutoChkBox_GotFocus(object sender, System.EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 5;
            
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 3));
            }
        }

        /// <summary>
        /// Writes the range 1 enable box's Checked value into m_rangeState[0]. The value comes from
        /// the m_Range1ChkBox field rather than the sender. These check handlers neither call
        /// FocusChanged nor change m_selectedRange, and the cast throws InvalidCastException if the
        /// stored entry is not an IParameter&lt;bool&gt;.
        /// </summary>
        private void Range1ChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            ((IParameter<bool>)m_rangeState[0]).Value = m_Range1ChkBox.Checked;
        }
        
        /// <summary>
        /// The range 2 enable state goes to zero-based index 1 of m_rangeState.
        /// </summary>
        private void Range2ChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            ((IParameter<bool>)m_rangeState[1]).Value = m_Range2ChkBox.Checked;

        }

        /// <summary>
        /// The range 3 enable state goes to m_rangeState[2].
        /// </summary>
        private void Range3ChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            ((IParameter<bool>)m_rangeState[2]).Value = m_Range3ChkBox.Checked;

        }

        /// <summary>
        /// The range 4 enable state goes to m_rangeState[3], one below the range number, like the
        /// focus handlers' lookups.
        /// </summary>
        private void Range4ChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            ((IParameter<bool>)m_rangeState[3]).Value = m_Range4ChkBox.Checked;

        }

        /// <summary>
        /// The range 5 enable state goes to m_rangeState[4].
        /// </summary>
        private void Range5ChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            ((IParameter<bool>)m_rangeState[4]).Value = m_Range5ChkBox.Checked;

        }
        /// <summary>
        /// Copies the range 1 RBW auto box into m_rangeRBWMode[0], so checked sets the boolean
        /// parameter to true and unchecked sets it to false.
        /// </summary>
        private void R1RBWAutoChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            ((IParameter<bool>)m_rangeRBWMode[0]).Value = m_R1RBWAutoChkBox.Checked;
        }

        /// <summary>
        /// The range 2 RBW auto state goes to m_rangeRBWMode[1].
        /// </summary>
        private void R2RBWAutoChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            ((IParameter<bool>)m_rangeRBWMode[1]).Value = m_R2RBWAutoChkBox.Checked;
        }
        /// <summary>
        /// The range 3 RBW auto state goes to m_rangeRBWMode[2].
        /// </summary>
        private void R3RBWAutoChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            ((IParameter<bool>)m_rangeRBWMode[2]).Value = m_R3RBWAutoChkBox.Checked;
        }

        /// <summary>
        /// The range 4 RBW auto state goes to m_rangeRBWMode[3]. This is separate from the focus
        /// handler for the same box, which changes the panel and not this parameter.
        /// </summary>
        private void R4RBWAutoChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            ((IParameter<bool>)m_rangeRBWMode[3]).Value = m_R4RBWAutoChkBox.Checked;
        }

        /// <summary>
        /// The range 5 RBW auto state goes to m_rangeRBWMode[4].
        /// </summary>
        private void R5RBWAutoChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            ((IParameter<bool>)m_rangeRBWMode[4]).Value = m_R5RBWAutoChkBox.Checked;
        }
        /// <summary>
        /// Copies the range 1 step auto box into m_rangeStepMode[0].
        /// </summary>
        private void R1StepAutoChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            ((IParameter<bool>)m_rangeStepMode[0]).Value = m_R1StepAutoChkBox.Checked;
        }

        /// <summary>
        /// The range 2 step auto state goes to m_rangeStepMode[1].
        /// </summary>
        private void R2StepAutoChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            ((IParameter<bool>)m_rangeStepMode[1]).Value = m_R2StepAutoChkBox.Checked;
        }
    }
}
