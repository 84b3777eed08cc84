/*
 * Keeps the soft-key panel in step with whichever range 3 or range 4 text box or combo box gains
 * focus in the scan table editor. Each handler first calls FocusChanged and stores the range
 * number in m_selectedRange. It then uses that number minus one to pick the field's per-range
 * parameter from arrays such as m_rangeStep or m_rangeAtten. Next it makes sure the right panel
 * and page are showing, either by paging an already open context or by activating a new one.
 * Finally it selects the parameter as the active function, together with the soft key at a fixed
 * position in the panel's InfoList. The auto-step handlers also write the range's step rule, and
 * the preamp handler only opens its panel; m_selectedRange keeps the range of the last focused
 * box.
 */
namespace Agilent.SA.Measurements.FrequencyScan
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Types;
    using Keysight.SA.Data;

    public partial class ScanTableSetupControl : ResultControl
    {
        /// <summary>
        /// This method handles the GotFocus event when the Range 3 Step
        /// textbox is entered.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="e">The event arguments for this event.</param>
        private void R3StepTxtBox_GotFocus(object sender, EventArgs e)
        {
            // Runs the control's shared focus handling before this handler touches the panel or
            // the selection.
            FocusChanged(sender, e);
            // The range number must be stored before the lookups below, because they index the
            // per-range arrays with m_selectedRange.Value - 1; for range 3 that is element 2 of
            // m_rangeStep.
            m_selectedRange.Value = 3;
            // When the Scan Table panel is already the current context, it is reused and only
            // paged forward. Any other context is replaced in the else branch. The test compares
            // the context's title string exactly.
            if (this.parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // Calls NextPage until page 2, which holds this field's soft key, is current. The
                // loop body does not run when page 2 is already shown.
                while (this.parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    this.parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                
                // The selection changes only when another object is selected, so focusing the box
                // again while its step parameter is active leaves the active function untouched.
                if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    // Makes the soft key at index 10 of the panel's InfoList the active function.
                    // Because of the as cast, an entry that is not an IActiveFunctionSoftKeyInfo
                    // leaves the active function null.
                    this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[10] as IActiveFunctionSoftKeyInfo;

                }
            }
            else
            {
                // Activates ScanTablePanelInfo with the parent view as its only argument, passing
                // the same 2 that the other branch pages to. The lookups below therefore read the
                // new context's InfoList.
                this.parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { this.parentView }, 2));
                // CurrentContextInfo now refers to the context just set, so the same guarded
                // selection runs against it.
                if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[10] as IActiveFunctionSoftKeyInfo;

                }
            }
        }


        /// <summary>
        /// This method handles the GotFocus event when the Range 3 ScanPoints
        /// textbox is entered.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="e">The event arguments for this event.</param>
        private void R3ScanPointsTxtBox_GotFocus(object sender, EventArgs e)
        {
            // Shared focus handling runs first here too, before the range is recorded.
            FocusChanged(sender, e);
            // Range 3 resolves to element 2 of m_rangeScanPoints through the Value - 1 lookups
            // below.
            m_selectedRange.Value = 3;
            if (this.parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // Scan points share page 2 with the step field, so the paging target is the same.
                while (this.parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    this.parentView.PanelBase.CurrentContextInfo.NextPage();
                }

                // Compares against the scan points parameter of range 3 so an already active
                // selection is not reassigned.
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
                    // Uses InfoList entry 10, the same index the step handlers use for their soft
                    // key.
                    this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[10] as IActiveFunctionSoftKeyInfo;

                }
            }
            else
            {
                // Replacing the context makes the paging loop unnecessary in this branch; the page
                // comes from the activation argument 2.
                this.parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { this.parentView }, 2));
                // Runs the guarded selection against the freshly activated Scan Table context.
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
                    this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[10] as IActiveFunctionSoftKeyInfo;

                }
            }
        }

        /// <summary>
        /// This method handles the GotFocus event when the Range 3 ScanTime
        /// textbox is entered.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="e">The event arguments for this event.</param>
        private void R3ScanTimeTxtBox_GotFocus(object sender, EventArgs e)
        {
            // Common focus handling comes before the range and panel updates.
            FocusChanged(sender, e);
            // Sets range 3 so that element 2 of m_rangeScanTime is the one selected below.
            m_selectedRange.Value = 3;
            // Only an exact "Scan Table" title keeps the current context; otherwise a new one is
            // activated.
            if (this.parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // Pages forward to page 2, where the scan time soft key is looked up.
                while (this.parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    this.parentView.PanelBase.CurrentContextInfo.NextPage();
                }

                // Skips reselection when range 3's scan time is already the active function's
                // object.
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
                    // Scan time uses InfoList entry 9 rather than the entry 10 used for step and
                    // scan points.
                    this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[9] as IActiveFunctionSoftKeyInfo;

                }
            }
            else
            {
                // Opens the Scan Table panel directly on page 2 when another context was current.
                this.parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { this.parentView }, 2));
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1])
                {
                    // Selects range 3's scan time in the new context and pairs it with entry 9 on
                    // the next line.
                    parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
                    this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[9] as IActiveFunctionSoftKeyInfo;

                }
            }
        }
                
        /// <summary>
        /// This method handles the GotFocus event when the Range 3 MeasTime
        /// textbox is entered.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="e">The event arguments for this event.</param>
        private void R3MeasTimeTxtBox_GotFocus(object sender, EventArgs e)
        {
            // Shared focus handling precedes the range update.
            FocusChanged(sender, e);
            // Range 3 makes the lookups below read element 2 of m_rangeMeasTime.
            m_selectedRange.Value = 3;
            if (this.parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // Measurement time also lives on page 2, so the loop targets the same page as scan
                // time.
                while (this.parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    this.parentView.PanelBase.CurrentContextInfo.NextPage();
                }

                // Reassigns the selection only when a different object is active.
                if (parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
                    // Points the active function at InfoList entry 9, the same entry the scan time
                    // handlers use.
                    this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[9] as IActiveFunctionSoftKeyInfo;

                }
            }
            else
            {
                // A new Scan Table context on page 2 is activated from any other panel.
                this.parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { this.parentView }, 2));
                if (parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1])
                {
                    // After activation, the measurement time parameter of range 3 becomes the
                    // selected object.
                    parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
                    this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[9] as IActiveFunctionSoftKeyInfo;

                }
            }
        }

        /// <summary>
        /// This method handles the GotFocus event when the Range 3 Atten
        /// textbox is entered.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="e">The event arguments for this event.</param>
        private void R3AttenTxtBox_GotFocus(object sender, EventArgs e)
        {
            // Focus handling is shared with every other box before the attenuation-specific steps.
            FocusChanged(sender, e);
            // Range 3 maps to element 2 of m_rangeAtten below.
            m_selectedRange.Value = 3;
            if (this.parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // Advances to page 2, where attenuation's soft key sits.
                while (this.parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    this.parentView.PanelBase.CurrentContextInfo.NextPage();
                }                

                // Leaves the selection alone if range 3's attenuation is already selected.
                if (parentView.ActiveFunction.SelectedObject !=m_rangeAtten[m_selectedRange.Value -1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeAtten[m_selectedRange.Value -1];
                    // Attenuation uses InfoList entry 12, a different slot from the other page 2
                    // fields.
                    this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[12] as IActiveFunctionSoftKeyInfo;                   
                    
                }
            }
            else
            {
                // Activates the Scan Table panel on page 2 before selecting attenuation.
                this.parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { this.parentView }, 2));                
                if (parentView.ActiveFunction.SelectedObject != m_rangeAtten[m_selectedRange.Value -1])
                {
                    // Selects range 3's attenuation in the newly active context.
                    parentView.ActiveFunction.SelectedObject = m_rangeAtten[m_selectedRange.Value -1];
                    this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[12] as IActiveFunctionSoftKeyInfo;
                    
                }
            }
        }

        /// <summary>
        /// Besides the usual steps, this handler switches range 3's auto step rule to PeakPointRBW.
        /// It works with the RangeStepAutoRulesPanelInfo panel instead of the Scan Table.
        /// </summary>
        private void R3PPRBWTxtBox_GotFocus(object sender, EventArgs e)
        {
            // Shared focus handling runs before the step rule is changed.
            FocusChanged(sender, e);
            m_selectedRange.Value = 3;
            // The rule is written on every focus, before the panel test, so just entering the box
            // puts element 2 of m_rangeAutoStepRules into PeakPointRBW mode even if no value is
            // then edited.
            this.m_rangeAutoStepRules[this.m_selectedRange.Value - 1].Value = RangeAutoStepMode.PeakPointRBW;
            // This check uses the context's name, not its title.
            if (this.parentView.PanelBase.CurrentContext.Name == "RangeStepAutoRulesPanelInfo")
            {
                // When the auto rules panel is already current, the peak-point RBW parameter is
                // selected only if something else is.
                if (parentView.ActiveFunction.SelectedObject != this.m_rangePPRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = this.m_rangePPRBW[m_selectedRange.Value - 1];
                    // Peak-point RBW pairs with the first entry, index 0, of the auto rules
                    // panel's InfoList.
                    this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[0] as IActiveFunctionSoftKeyInfo;
                }
            }
            else
            {
                // Passes the string "PPRBW" ahead of the parent view, with 1 as the last argument;
                // the LogP handler passes "LogP" in the same position.
                this.parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeStepAutoRulesPanelInfo), new object[] { "PPRBW", this.parentView }, 1));

                // Unlike the Scan Table handlers, this branch does not compare first. After the
                // context change, the selected object and entry 0 are assigned every time.
                parentView.ActiveFunction.SelectedObject = this.m_rangePPRBW[m_selectedRange.Value - 1];
                this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                    (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[0] as IActiveFunctionSoftKeyInfo;
            }
        }

        /// <summary>
        /// Mirrors the peak-point RBW handler for range 3, but sets the LogP rule and selects the
        /// log percent parameter with InfoList entry 1.
        /// </summary>
        private void R3LogPTxtBox_GotFocus(object sender, EventArgs e)
        {
            // Focus handling first, as in every handler here.
            FocusChanged(sender, e);
            m_selectedRange.Value = 3;
            // Range 3's auto step rule becomes LogP as soon as the box gains focus, replacing any
            // earlier mode such as PeakPointRBW.
            this.m_rangeAutoStepRules[m_selectedRange.Value - 1].Value = RangeAutoStepMode.LogP;
            // Like the peak-point handler, this decides by the context's name rather than its
            // title.
            if (this.parentView.PanelBase.CurrentContext.Name == "RangeStepAutoRulesPanelInfo")
            {
                // Selects element 2 of m_rangeLogPercent only when it is not already selected.
                if (parentView.ActiveFunction.SelectedObject != this.m_rangeLogPercent[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = this.m_rangeLogPercent[m_selectedRange.Value - 1];
                    // Log percent uses the second entry, index 1, of the auto rules InfoList.
                    this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[1] as IActiveFunctionSoftKeyInfo;
                }
            }
            else
            {
                // Opens the auto rules panel with "LogP" as its first argument and 1 as the last.
                this.parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeStepAutoRulesPanelInfo), new object[] { "LogP", this.parentView }, 1));

                // Assigned without a comparison, as in the other auto rules branch.
                parentView.ActiveFunction.SelectedObject = this.m_rangeLogPercent[this.m_selectedRange.Value - 1];
                this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                    (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[1] as IActiveFunctionSoftKeyInfo;
            }
        }
        
        /// <summary>
        /// Only ensures that RangeInternalPreampPanelInfo is the current context. This handler
        /// itself sets no selected object or active function.
        /// </summary>
        private void R3IntpreampComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            // Range 3 is still recorded, so m_selectedRange reflects the preamp box's row for
            // later use.
            m_selectedRange.Value = 3;

            // The name test prevents reactivating the preamp panel when it is already current.
            if (this.parentView.PanelBase.CurrentContext.Name != "RangeInternalPreampPanelInfo")
            {
                // This activation passes only the parent view, with no page argument.
                this.parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeInternalPreampPanelInfo), new object[] { this.parentView }));
            }
        }

        /// <summary>
        /// Range 4 handlers follow the range 3 pattern with m_selectedRange set to 4, so each
        /// lookup reads element 3 of its array. Start, stop and RBW sit on page 1 of the Scan
        /// Table.
        /// </summary>
        private void R4StartTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            // Sets range 4, giving index 3 in the lookups below.
            m_selectedRange.Value = 4;
            if (this.parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // Pages forward until page 1, which holds the start, stop and RBW soft keys.
                while (this.parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                {
                    this.parentView.PanelBase.CurrentContextInfo.NextPage();
                }

                // Reassigns the selection only when range 4's start parameter is not already the
                // selected object.
                if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value -1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value -1];
                    // Start frequency pairs with InfoList entry 3.
                    this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[3] as IActiveFunctionSoftKeyInfo;

                }
            }
            else
            {
                // Activates the Scan Table on page 1 when another context is current.
                this.parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),new object[] { this.parentView },1));
                if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value -1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value -1];
                    this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[3] as IActiveFunctionSoftKeyInfo;
                                               
                }
            }
        }
                
        /// <summary>
        /// Focus on range 4's stop box follows the same page 1 path as the start box.
        /// </summary>
        private void R4StopTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 4;
            if (this.parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // Stop shares page 1 with start.
                while (this.parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                {
                    this.parentView.PanelBase.CurrentContextInfo.NextPage();
                }

                if (parentView.ActiveFunction.SelectedObject != m_rangeStop[m_selectedRange.Value -1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStop[m_selectedRange.Value -1];
                    // Stop uses InfoList entry 4, one past start.
                    this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[4] as IActiveFunctionSoftKeyInfo;
                    
                }
            }
            else
            {
                // Page 1 is requested directly when the Scan Table is not current.
                this.parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { this.parentView }, 1));
                if (parentView.ActiveFunction.SelectedObject != m_rangeStop[m_selectedRange.Value -1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStop[m_selectedRange.Value -1];
                    this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[4] as IActiveFunctionSoftKeyInfo;
                                                          
                }
            }
        }

        /// <summary>
        /// Handles range 4's RBW box on page 1.
        /// </summary>
        private void R4RBWTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 4;
            if (this.parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (this.parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                {
                    this.parentView.PanelBase.CurrentContextInfo.NextPage();
                }

                // Guards against reselecting element 3 of m_rangeRBW.
                if (parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
                    // RBW pairs with InfoList entry 5.
                    this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[5] as IActiveFunctionSoftKeyInfo;

                }
            }
            else
            {
                // New context on page 1, then the guarded selection below.
                this.parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { this.parentView }, 1));
                if (parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
                    this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[5] as IActiveFunctionSoftKeyInfo;

                }
            }
        }

        /// <summary>
        /// Range 4's step box moves the panel to page 2, like range 3's.
        /// </summary>
        private void R4StepTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 4;
            if (this.parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (this.parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    this.parentView.PanelBase.CurrentContextInfo.NextPage();
                }

                // Compares against element 3 of m_rangeStep.
                if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    // Step uses InfoList entry 10.
                    this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[10] as IActiveFunctionSoftKeyInfo;

                }
            }
            else
            {
                // From any other context, the Scan Table opens on page 2.
                this.parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { this.parentView }, 2));
                if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[10] as IActiveFunctionSoftKeyInfo;

                }
            }
        }

        /// <summary>
        /// Range 4's scan points box uses page 2 and entry 10, the same as its step box.
        /// </summary>
        private void R4ScanPointsTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 4;
            if (this.parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (this.parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    this.parentView.PanelBase.CurrentContextInfo.NextPage();
                }

                // Selection changes only when element 3 of m_rangeScanPoints is not already
                // selected.
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
                    this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[10] as IActiveFunctionSoftKeyInfo;

                }
            }
            else
            {
                // Activates the page 2 Scan Table before selecting scan points.
                this.parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { this.parentView }, 2));
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
                    this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[10] as IActiveFunctionSoftKeyInfo;

                }
            }
        }

        /// <summary>
        /// Range 4's scan time box targets page 2 and InfoList entry 9.
        /// </summary>
        private void R4ScanTimeTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 4;
            if (this.parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (this.parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    this.parentView.PanelBase.CurrentContextInfo.NextPage();
                }

                // Guards element 3 of m_rangeScanTime against reselection.
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
                    this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[9] as IActiveFunctionSoftKeyInfo;

                }
            }
            else
            {
                // Replaces any other context with the page 2 Scan Table.
                this.parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { this.parentView }, 2));
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
                    this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[9] as IActiveFunctionSoftKeyInfo;

                }
            }
        }

        /// <summary>
        /// Range 4's measurement time box follows the scan time path, including entry 9.
        /// </summary>
        private void R4MeasTimeTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 4;
            if (this.parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (this.parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    this.parentView.PanelBase.CurrentContextInfo.NextPage();
                }

                // Compares against element 3 of m_rangeMeasTime.
                if (parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
                    this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[9] as IActiveFunctionSoftKeyInfo;

                }
            }
            else
            {
                // Opens the Scan Table on page 2 when it is not already current.
                this.parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { this.parentView }, 2));
                if (parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
                    this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[9] as IActiveFunctionSoftKeyInfo;

                }
            }
        }

        /// <summary>
        /// Range 4's attenuation box uses page 2 and InfoList entry 12.
        /// </summary>
        private void R4AttenTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 4;
            if (this.parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (this.parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    this.parentView.PanelBase.CurrentContextInfo.NextPage();
                }                

                // Selects element 3 of m_rangeAtten only when another object is selected.
                if (parentView.ActiveFunction.SelectedObject != m_rangeAtten[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeAtten[m_selectedRange.Value - 1];
                    this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[12] as IActiveFunctionSoftKeyInfo;                    
                }
            }
            else
            {
                // New Scan Table context on page 2, followed by the guarded attenuation selection.
                this.parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { this.parentView }, 2));                
                if (parentView.ActiveFunction.SelectedObject != m_rangeAtten[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeAtten[m_selectedRange.Value - 1];
                    this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[12] as IActiveFunctionSoftKeyInfo;                    
                }
            }
        }

        /// <summary>
        /// Range 4 version of the peak-point RBW handler: it sets the step rule and opens the auto
        /// rules panel.
        /// </summary>
        private void R4PPRBWTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            this.m_selectedRange.Value = 4;
            // Puts element 3 of m_rangeAutoStepRules into PeakPointRBW mode on every focus, before
            // the panel test.
            m_rangeAutoStepRules[m_selectedRange.Value - 1].Value = RangeAutoStepMode.PeakPointRBW;
            // This is the same name check as the range 3 handler.
            if (this.parentView.PanelBase.CurrentContext.Name == "RangeStepAutoRulesPanelInfo")
            {
              // On the auto rules panel, selects range 4's peak-point RBW parameter only if it
              // differs from the current selection.
              if (parentView.ActiveFunction.SelectedObject != this.m_rangePPRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = this.m_rangePPRBW[m_selectedRange.Value - 1];
                    this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                        (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[0] as IActiveFunctionSoftKeyInfo;
                }
            }
            else
            {
                // Activates the auto rules panel with "PPRBW" and the parent view, and 1 as the
                // last argument.
                this.parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeStepAutoRulesPanelInfo), new object[] { "PPRBW", this.parentView }, 1));

                // Assigned unconditionally after activation, with entry 0 made the active function
                // on the next line.
                parentView.ActiveFunction.SelectedObject = this.m_rangePPRBW[m_selectedRange.Value - 1];
                this.parentView.PanelBase.CurrentContextInfo.ActiveFunction =
                    (this.parentView.PanelBase.CurrentContextInfo.InfoList as List<object>)[0] as IActiveFunctionSoftKeyInfo;
            }
        }
    }
}
