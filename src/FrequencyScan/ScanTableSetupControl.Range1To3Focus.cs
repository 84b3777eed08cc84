/*
 * Handles GotFocus for the per-range edit boxes of ranges 1 to 3 in the scan table editor, linking
 * each box to the soft-key panel and active function that edit it. Every handler first calls
 * FocusChanged, then stores the range's 1-based number in m_selectedRange, which later indexing
 * turns into a 0-based array slot. Start, Stop, RBW, Step, Scan Points, Scan Time, Meas Time and
 * Atten boxes show the Scan Table panel on the page holding that setting and make the range's
 * parameter object the selected object. PPRBW and LogP boxes switch to the auto-step-rules panel
 * and also set the range's auto-step mode, while preamp combo boxes only make sure the internal
 * preamp panel is shown. The order matters: the panel context has to be in place before InfoList
 * is indexed to pick the active soft key.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.FrequencyScan
{
	/// <summary>
	/// This control allows edit and selection of one range's parameters in the Scan Table tab editor.
	/// </summary>
	public partial class ScanTableSetupControl : Agilent.SA.Application.Controls.ResultControl
	{
        /// <summary>
        /// Focus on range 1's PPRBW box makes range 1 the selected range and switches its auto-step
        /// rule to Points, so merely entering the box changes the stored mode before any value is
        /// typed; it then points the active function at that range's PPRBW parameter.
        /// </summary>
        private void R1PPRBWTxtBox_GotFocus(Object sender, EventArgs e)
        {
            // FocusChanged runs before any range, mode or panel state is changed here.
            FocusChanged(sender, e);

            // Range numbers are 1-based, and every array lookup below subtracts one, so range 1
            // reads slot 0 of each per-range array.
            m_selectedRange.Value = 1;
            m_rangeAutoStepRules[m_selectedRange.Value - 1].Value = RangeAutoStepMode.Points;
            // The auto-rules panel is recognised by its context Name, unlike the Scan Table
            // handlers, which compare the Title.
            if (parentView.PanelBase.CurrentContext.Name == "RangeStepAutoRulesPanelInfo")
        {
            // Reassignment is skipped when this range's PPRBW object is already selected, so
            // refocusing the same box leaves the soft-key state as it is.
            if (parentView.ActiveFunction.SelectedObject != m_rangePPRBW[m_selectedRange.Value - 1])
            {
                parentView.ActiveFunction.SelectedObject = m_rangePPRBW[m_selectedRange.Value - 1];
                // Entry 0 of the auto-rules panel's InfoList becomes the active key for PPRBW.
                parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[0]; //PPRBW
            }
        }

        else
        {
            // Opens the auto-rules panel with the PPRBW string and parentView as a new context;
            // the selection and active key are then set without a comparison, because the context
            // has just been replaced.
            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeStepAutoRulesPanelInfo), new object[] { "PPRBW", parentView }, 1));
            parentView.ActiveFunction.SelectedObject = m_rangePPRBW[m_selectedRange.Value - 1];
            // InfoList is read only after SetContext, so it indexes the newly opened panel's list
            // rather than the one that was showing before.
            parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[0]; //PPRBW
        }
        }

        /// <summary>
        /// Same flow as the range 1 PPRBW handler, but for the log-percent box: focusing sets range
        /// 1's rule to LogP and targets its log-percent parameter through InfoList entry 1.
        /// </summary>
        private void R1LogPTxtBox_GotFocus(Object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            
            m_selectedRange.Value = 1;
            // LogP is written into range 1's rule slot, m_rangeAutoStepRules[0], on focus alone,
            // before any value is typed.
            m_rangeAutoStepRules[m_selectedRange.Value - 1].Value = RangeAutoStepMode.LogP;

            // If the auto-rules panel is already current, only the selected object and active key
            // change, and the panel is not opened again.
            if (parentView.PanelBase.CurrentContext.Name == "RangeStepAutoRulesPanelInfo")
            {
                if (parentView.ActiveFunction.SelectedObject != m_rangeLogPercent[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeLogPercent[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[1]; //LogP
                }
            }

            else
            {
                // Passing LogP instead of PPRBW is the only difference from the PPRBW handler in
                // how the panel is opened.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeStepAutoRulesPanelInfo), new object[] { "LogP", parentView }, 1));
                parentView.ActiveFunction.SelectedObject = m_rangeLogPercent[m_selectedRange.Value - 1];
                parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[1]; //LogP
            }
        }

        /// <summary>
        /// Preamp combo box focus only selects range 1 and makes sure the internal preamp panel is
        /// the current context; it sets neither an active function nor a selected object.
        /// </summary>
        private void R1IntpreampComboBox_GotFocus(Object sender, EventArgs e)
        {
            FocusChanged(sender, e);

            m_selectedRange.Value = 1;

            // Comparing the context Name avoids calling SetContext again when the preamp panel is
            // already showing.
            if (parentView.PanelBase.CurrentContext.Name != "RangeInternalPreampPanelInfo")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeInternalPreampPanelInfo), new object[] { parentView }));
            }
        }

        

        /// <summary>
        /// Range 2 Start box: shows the Scan Table panel on page 1 and makes m_rangeStart[1] the
        /// object the active function edits, with InfoList entry 3 as the active key.
        /// </summary>
        private void R2StartTxtBox_GotFocus(Object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 2;
            // The Scan Table context is recognised by its Title; when it is already current the
            // panel is kept and only paged, otherwise a new one is opened.
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // NextPage is called one step at a time until CurrentPage reads 1; when page 1 is
                // already showing, the loop body never runs.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                // The comparison keeps a refocus of the same box from resetting the active soft
                // key.
                if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[3]; //Start
                }
            }
            else
            {
                // The trailing 1 is the same number the other branch pages to.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 1));

                // Unlike the auto-rules handlers, the selection check is kept after SetContext, so
                // an already-selected Start object is not reassigned even when the panel is opened
                // again.
                if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[3]; //Start
                }
            }

        }

        /// <summary>
        /// Range 2 Stop box follows the Start handler step for step, differing only in
        /// m_rangeStop[1] and InfoList entry 4.
        /// </summary>
        private void R2StopTxtBox_GotFocus(Object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 2;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if (parentView.ActiveFunction.SelectedObject != m_rangeStop[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStop[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[4]; //Stop
                }
            }
            else
            {
                // SetContext has to run before InfoList is read, because the new Scan Table
                // context supplies the list indexed below.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 1));

                if (parentView.ActiveFunction.SelectedObject != m_rangeStop[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStop[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[4]; //Stop
                }
            }

        }

        /// <summary>
        /// Range 2 RBW box: the same page 1 flow, with m_rangeRBW[1] and InfoList entry 5.
        /// </summary>
        private void R2RBWTxtBox_GotFocus(Object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 2;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if (parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[5]; //RBW
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 1));
                if (parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[5]; //RBW
                }
            }


        }

        /// <summary>
        /// This event handler handles the activity that happens when the step text box gets the focus
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">args passed in</param>
        private void R2StepTxtBox_GotFocus(Object sender, EventArgs e)
        {
            // Step is on page 2 of the Scan Table panel, so this handler and the Scan Points, Scan
            // Time, Meas Time and Atten handlers page to 2 and open the panel with 2, while Start,
            // Stop and RBW use 1.
            FocusChanged(sender, e);
            m_selectedRange.Value = 2;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // The loop stops as soon as CurrentPage equals 2, so no paging happens when page 2
                // is already visible.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    // InfoList entry 10 becomes the active key for the step parameter.
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10]; // step
                }
            }
            else
            {
                // Opening the panel with 2 matches the page that the other branch pages to for
                // step.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));
                if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10]; // step
                }
            }

        }

        /// <summary>
        /// Range 2 Scan Points box: page 2, m_rangeScanPoints[1] as the selected object, and
        /// InfoList entry 10 as the active key.
        /// </summary>
        private void R2ScanPointsTxtBox_GotFocus(Object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 2;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10]; // scan points
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));

                if (parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10]; // points
                }
            }

        }

        /// <summary>
        /// Range 2 Scan Time box: page 2, m_rangeScanTime[1] as the selected object, and InfoList
        /// entry 9 as the active key.
        /// </summary>
        private void R2ScanTimeTxtBox_GotFocus(Object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 2;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9]; // scan time
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9]; // scan time
                }
            }

        }

        /// <summary>
        /// This event handler handles the activity that happens when the Meas Time text box gets the focus
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">args passed in</param>
        private void R2MeasTimeTxtBox_GotFocus(Object sender, EventArgs e)
        {
            // Selects range 2's measurement time object, m_rangeMeasTime[1], on page 2, with
            // InfoList entry 9 as the active key.
            FocusChanged(sender, e);
            m_selectedRange.Value = 2;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if (parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9]; //MeasTime
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));
                if (parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9]; //MeasTime
                }
            }
        }


        /// <summary>
        /// This event handler handles the activity that happens when the atten text box gets the focus
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">args passed in</param>
        private void R2AttenTxtBox_GotFocus(Object sender, EventArgs e)
        {
            // Range 2 attenuation uses m_rangeAtten[1] and InfoList entry 12 on page 2.
            FocusChanged(sender, e);
            m_selectedRange.Value = 2;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if (parentView.ActiveFunction.SelectedObject != m_rangeAtten[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeAtten[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[12]; //Atten
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));
                if (parentView.ActiveFunction.SelectedObject != m_rangeAtten[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeAtten[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[12]; //Atten
                }
            }

        }

        /// <summary>
        /// Range 2 version of the PPRBW handler: sets m_rangeAutoStepRules[1] to Points and targets
        /// m_rangePPRBW[1] through InfoList entry 0.
        /// </summary>
        private void R2PPRBWTxtBox_GotFocus(Object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 2;
            // The mode is written before the context check, so it takes effect whichever branch
            // runs.
            m_rangeAutoStepRules[m_selectedRange.Value - 1].Value = RangeAutoStepMode.Points;
            if (parentView.PanelBase.CurrentContext.Name == "RangeStepAutoRulesPanelInfo")
            {
                if (parentView.ActiveFunction.SelectedObject != m_rangePPRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangePPRBW[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[0]; //PPRBW
                }
            }

            else
            {
                // A fresh auto-rules context is opened with the PPRBW string, then the selection
                // is set unconditionally.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeStepAutoRulesPanelInfo), new object[] { "PPRBW", parentView }, 1));
                parentView.ActiveFunction.SelectedObject = m_rangePPRBW[m_selectedRange.Value - 1];
                parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[0]; //PPRBW
            }
        }

        /// <summary>
        /// Range 2 version of the LogP handler, writing LogP into m_rangeAutoStepRules[1] and
        /// targeting m_rangeLogPercent[1] through InfoList entry 1.
        /// </summary>
        private void R2LogPTxtBox_GotFocus(Object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 2;
            m_rangeAutoStepRules[m_selectedRange.Value - 1].Value = RangeAutoStepMode.LogP;
            if (parentView.PanelBase.CurrentContext.Name == "RangeStepAutoRulesPanelInfo")
            {
                if (parentView.ActiveFunction.SelectedObject != m_rangeLogPercent[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeLogPercent[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[1]; //LogP
                }
            }

            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeStepAutoRulesPanelInfo), new object[] { "LogP", parentView }, 1));
                parentView.ActiveFunction.SelectedObject = m_rangeLogPercent[m_selectedRange.Value - 1];
                parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[1]; //LogP
            }

        }

        /// <summary>
        /// Range 2 preamp box: records range 2 and opens the internal preamp panel only if it is
        /// not already the current context.
        /// </summary>
        private void R2IntpreampComboBox_GotFocus(Object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 2;

            if (parentView.PanelBase.CurrentContext.Name != "RangeInternalPreampPanelInfo")
            {
                // The preamp panel is opened with only parentView, and no page number is passed.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeInternalPreampPanelInfo), new object[] { parentView }));
            }
        }
        
        /// <summary>
        /// Range 3 Start box: 3 - 1 = 2, so m_rangeStart[2] is selected on page 1 with InfoList
        /// entry 3 as the active key.
        /// </summary>
        private void R3StartTxtBox_GotFocus(Object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 3;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[3]; //Start
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 1));

                if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[3]; //Start
                }
            }

        }

        /// <summary>
        /// Range 3 Stop box uses m_rangeStop[2] and InfoList entry 4 on page 1.
        /// </summary>
        private void R3StopTxtBox_GotFocus(Object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 3;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if (parentView.ActiveFunction.SelectedObject != m_rangeStop[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStop[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[4]; //Stop
                }
            }
            else
            {
                // Opens the Scan Table panel at page 1 when another context is showing.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 1));

                if (parentView.ActiveFunction.SelectedObject != m_rangeStop[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStop[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[4]; //Stop
                }
            }

        }

        /// <summary>
        /// Range 3 RBW box uses m_rangeRBW[2] and InfoList entry 5 on page 1, following the same
        /// reuse-or-open flow as the other Scan Table handlers.
        /// </summary>
        private void R3RBWTxtBox_GotFocus(Object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 3;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if (parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[5]; //RBW
                }
            }
            else
            {
                // As in the other page 1 handlers, the new context is set before the selection
                // check and InfoList lookup.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 1));
                if (parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[5]; //RBW
                }
            }


        }

    } 
}
