/*
 * Keeps the scan table setup form in step with its parameters. A step-time mode change enables
 * either the scan-points and scan-time fields or the step and measure-time fields of all five
 * ranges. An auto-step-rule change checks one of two radio buttons for its range. Each range-1
 * text box, on gaining focus, selects its text, sets m_selectedRange to 1 and brings the soft
 * panel to the matching page and active function. The two ValueChanged handlers defer their work
 * through ControlsHelper.SafeBeginInvoke, while the focus handlers run directly on parentView's
 * panel state.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Data;
using Agilent.SA.GraphEngine;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Types;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Resources;
using Agilent.SA.Utils;
using Agilent.SA.View;
using SourceGrid.Cells;
using Keysight.Ccl.Api.UI.Scpi;

using Agilent.SA.GpsaEngine;
using Agilent.TMFramework;
using Agilent.SA.Display;
using Keysight.NativeMemory.Arrays;
using Keysight.NativeMemory.Arrays.Interop;
using Agilent.SAPhysics;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public partial class ScanTableSetupControl : ResultControl
    {

        #region Callback

        /// <summary>
        /// Enables or Disables the parameter control GUI based on the StepTimeControl.DynamicRange mode selected by the user             
        /// </summary>
        /// <param name="sender"></param>
        private void StepTimeCtrl_ValueChanged(object sender, EventArgs e)
        {
            // The body is a delegate passed to ControlsHelper.SafeBeginInvoke, so m_stepTimeCtrl
            // and m_scanType are read when that delegate runs, not when the event was raised.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // range 1
                if ((StepTimeControl)m_stepTimeCtrl .Value == StepTimeControl.DynamicRange)
                {
                    // In DynamicRange mode each range edits scan points and scan time, and step
                    // size and measure time are greyed out. The else branch reverses this, so a
                    // range's scan-points and step text boxes are never enabled together. Only
                    // range 1 carries the column labels such as m_scanPointsLbl1.
                    m_scanPointsLbl1                    .Enabled = true;
                    // The scan-points auto box is locked under ScanType.IPH. Its Checked state is
                    // reloaded from m_rangeScanPointsMode only when the type is not IPH, so under
                    // IPH it keeps whatever tick it last showed.
                    m_R1ScanPointsAutoChkBox            .Enabled = ((ScanType)m_scanType.Value != ScanType.IPH);
                    if ((ScanType)m_scanType.Value != ScanType.IPH)
                        m_R1ScanPointsAutoChkBox        .Checked = m_rangeScanPointsMode[0].Value;
                    m_R1ScanPointsTxtBox                .Enabled = true;
                    m_R1ScanPointsUnitLbl               .Enabled = true;
                    m_scanTimeLbl1                      .Enabled = true;
                    // The scan-time auto box uses a different scan-type test: it is locked for
                    // ScanType.Normal, yet its Checked state is always reloaded. For example, with
                    // Normal and a true m_rangeScanTimeMode[0], the box shows ticked but cannot be
                    // changed.
                    m_R1ScanTimeAutoChkBox              .Enabled = ((ScanType)m_scanType.Value != ScanType.Normal);
                    // Index 0 of m_rangeScanTimeMode holds range 1's auto scan-time setting;
                    // ranges 2 to 5 read indexes 1 to 4.
                    m_R1ScanTimeAutoChkBox              .Checked = m_rangeScanTimeMode[0].Value;
                    m_R1ScanTimeTxtBox                  .Enabled = true;
                    m_R1ScanTimeUnitLbl                 .Enabled = true;
                    // The step and measure-time group, label and auto box included, is disabled
                    // here for every scan type.
                    m_stepSizeLbl1                      .Enabled = false;
                    m_R1StepAutoChkBox                  .Enabled = false;
                    m_R1StepTxtBox                      .Enabled = false;
                    m_R1StepUnitLbl                     .Enabled = false;
                    m_measTimeLbl1                      .Enabled = false;
                    m_R1MeasTimeAutoChkBox              .Enabled = false;
                    m_R1MeasTimeTxtBox                  .Enabled = false;
                    m_R1MeasTimeUnitLbl                 .Enabled = false;

                    // range 2
                    m_R2ScanPointsAutoChkBox            .Enabled = ((ScanType)m_scanType.Value != ScanType.IPH);
                    if ((ScanType)m_scanType.Value != ScanType.IPH)
                        m_R2ScanPointsAutoChkBox        .Checked = m_rangeScanPointsMode[1].Value;
                    m_R2ScanPointsTxtBox                .Enabled = true;
                    m_R2ScanPointsUnitLbl               .Enabled = true;
                    m_R2ScanTimeAutoChkBox              .Enabled = ((ScanType)m_scanType.Value != ScanType.Normal);
                    m_R2ScanTimeAutoChkBox              .Checked = m_rangeScanTimeMode[1].Value;
                    m_R2ScanTimeTxtBox                  .Enabled = true;
                    m_R2ScanTimeUnitLbl                 .Enabled = true;
                    // As for range 1, range 2's step and measure-time controls are switched off in
                    // this mode.
                    m_R2StepAutoChkBox                  .Enabled = false;       
                    m_R2StepTxtBox                      .Enabled = false;       
                    m_R2StepUnitLbl                     .Enabled = false;       
                    m_R2MeasTimeAutoChkBox              .Enabled = false;       
                    m_R2MeasTimeTxtBox                  .Enabled = false;    
                    m_R2MeasTimeUnitLbl                 .Enabled = false;

                    // range 3
                    m_R3ScanPointsAutoChkBox            .Enabled = ((ScanType)m_scanType.Value != ScanType.IPH);
                    // The tick is refreshed under the same IPH test as the Enabled line above it,
                    // so the two conditions agree for range 3.
                    if ((ScanType)m_scanType.Value != ScanType.IPH)
                        m_R3ScanPointsAutoChkBox        .Checked = m_rangeScanPointsMode[2].Value;
                    m_R3ScanPointsTxtBox                .Enabled = true;
                    m_R3ScanPointsUnitLbl               .Enabled = true;
                    m_R3ScanTimeAutoChkBox              .Enabled = ((ScanType)m_scanType.Value != ScanType.Normal);
                    m_R3ScanTimeAutoChkBox              .Checked = m_rangeScanTimeMode[2].Value;
                    m_R3ScanTimeTxtBox                  .Enabled = true;
                    m_R3ScanTimeUnitLbl                 .Enabled = true;
                    m_R3StepAutoChkBox                  .Enabled = false;       
                    m_R3StepTxtBox                      .Enabled = false;       
                    m_R3StepUnitLbl                     .Enabled = false;       
                    m_R3MeasTimeAutoChkBox              .Enabled = false;
                    m_R3MeasTimeTxtBox                  .Enabled = false;
                    m_R3MeasTimeUnitLbl                 .Enabled = false;

                    // range 4
                    m_R4ScanPointsAutoChkBox            .Enabled = ((ScanType)m_scanType.Value != ScanType.IPH);
                    if ((ScanType)m_scanType.Value != ScanType.IPH)
                        m_R4ScanPointsAutoChkBox        .Checked = m_rangeScanPointsMode[3].Value;
                    m_R4ScanPointsTxtBox                .Enabled = true;
                    m_R4ScanPointsUnitLbl               .Enabled = true;
                    m_R4ScanTimeAutoChkBox              .Enabled = ((ScanType)m_scanType.Value != ScanType.Normal);
                    m_R4ScanTimeAutoChkBox              .Checked = m_rangeScanTimeMode[3].Value;
                    m_R4ScanTimeTxtBox                  .Enabled = true;
                    m_R4ScanTimeUnitLbl                 .Enabled = true;
                    m_R4StepAutoChkBox                  .Enabled = false;       
                    m_R4StepTxtBox                      .Enabled = false;       
                    m_R4StepUnitLbl                     .Enabled = false;       
                    m_R4MeasTimeAutoChkBox              .Enabled = false;       
                    m_R4MeasTimeTxtBox                  .Enabled = false;    
                    m_R4MeasTimeUnitLbl                 .Enabled = false;

                    // range 5
                    m_R5ScanPointsAutoChkBox            .Enabled = ((ScanType)m_scanType.Value != ScanType.IPH);
                    // Range 5 reads index 4, the last entry used from the mode arrays, so both
                    // arrays need at least five elements.
                    if ((ScanType)m_scanType.Value != ScanType.IPH)
                        m_R5ScanPointsAutoChkBox        .Checked = m_rangeScanPointsMode[4].Value;
                    m_R5ScanPointsTxtBox                .Enabled = true;
                    m_R5ScanPointsUnitLbl               .Enabled = true;
                    m_R5ScanTimeAutoChkBox              .Enabled = ((ScanType)m_scanType.Value != ScanType.Normal);
                    m_R5ScanTimeAutoChkBox              .Checked = m_rangeScanTimeMode[4].Value;
                    m_R5ScanTimeTxtBox                  .Enabled = true;
                    m_R5ScanTimeUnitLbl                 .Enabled = true;
                    m_R5StepAutoChkBox                  .Enabled = false;       
                    m_R5StepTxtBox                      .Enabled = false;       
                    m_R5StepUnitLbl                     .Enabled = false;       
                    m_R5MeasTimeAutoChkBox              .Enabled = false;       
                    m_R5MeasTimeTxtBox                  .Enabled = false;    
                    m_R5MeasTimeUnitLbl                 .Enabled = false;
                }
                else
                {
                    // range 1
                    m_scanPointsLbl1                    .Enabled = false;
                    // Step-size mode disables the scan-points and scan-time fields. The auto boxes
                    // keep their current Checked states, since this branch never writes Checked.
                    m_R1ScanPointsAutoChkBox            .Enabled = false;
                    m_R1ScanPointsTxtBox                .Enabled = false;
                    m_R1ScanPointsUnitLbl               .Enabled = false;
                    m_scanTimeLbl1                      .Enabled = false;
                    m_R1ScanTimeAutoChkBox              .Enabled = false;
                    m_R1ScanTimeTxtBox                  .Enabled = false;
                    m_R1ScanTimeUnitLbl                 .Enabled = false;
                    m_stepSizeLbl1                      .Enabled = true;
                    // The step auto box and text box stay locked under ScanType.IPH even in this
                    // mode. The step unit label and the measure-time fields are enabled for every
                    // scan type.
                    m_R1StepAutoChkBox                  .Enabled = ((ScanType)m_scanType.Value != ScanType.IPH);       
                    m_R1StepTxtBox                      .Enabled = ((ScanType)m_scanType.Value != ScanType.IPH);       
                    m_R1StepUnitLbl                     .Enabled = true;       
                    m_measTimeLbl1                      .Enabled = true;
                    m_R1MeasTimeAutoChkBox              .Enabled = true;       
                    m_R1MeasTimeTxtBox                  .Enabled = true;    
                    m_R1MeasTimeUnitLbl                 .Enabled = true;

                    // range 2
                    m_R2ScanPointsAutoChkBox            .Enabled = false;
                    m_R2ScanPointsTxtBox                .Enabled = false;
                    m_R2ScanPointsUnitLbl               .Enabled = false;
                    m_R2ScanTimeAutoChkBox              .Enabled = false;
                    m_R2ScanTimeTxtBox                  .Enabled = false;
                    m_R2ScanTimeUnitLbl                 .Enabled = false;
                    // Range 2 uses the same IPH lock as range 1 for its step auto box and text
                    // box.
                    m_R2StepAutoChkBox                  .Enabled = ((ScanType)m_scanType.Value != ScanType.IPH);       
                    m_R2StepTxtBox                      .Enabled = ((ScanType)m_scanType.Value != ScanType.IPH);       
                    m_R2StepUnitLbl                     .Enabled = true;        
                    // Measure time is enabled for any scan type, unlike step size.
                    m_R2MeasTimeAutoChkBox              .Enabled = true;        
                    m_R2MeasTimeTxtBox                  .Enabled = true;    
                    m_R2MeasTimeUnitLbl                 .Enabled = true;


                    // range 3
                    m_R3ScanPointsAutoChkBox            .Enabled = false;
                    m_R3ScanPointsTxtBox                .Enabled = false;
                    m_R3ScanPointsUnitLbl               .Enabled = true;
                    m_R3ScanTimeAutoChkBox              .Enabled = false;
                    m_R3ScanTimeTxtBox                  .Enabled = false;
                    m_R3ScanTimeUnitLbl                 .Enabled = false;
                    m_R3StepAutoChkBox                  .Enabled = ((ScanType)m_scanType.Value != ScanType.IPH);       
                    m_R3StepTxtBox                      .Enabled = ((ScanType)m_scanType.Value != ScanType.IPH);       
                    m_R3StepUnitLbl                     .Enabled = true;       
                    m_R3MeasTimeAutoChkBox              .Enabled = true;
                    m_R3MeasTimeTxtBox                  .Enabled = true;
                    m_R3MeasTimeUnitLbl                 .Enabled = true;

                    // range 4
                    m_R4ScanPointsAutoChkBox            .Enabled = false;
                    m_R4ScanPointsTxtBox                .Enabled = false;
                    m_R4ScanPointsUnitLbl               .Enabled = true;
                    m_R4ScanTimeAutoChkBox              .Enabled = false;
                    m_R4ScanTimeTxtBox                  .Enabled = false;
                    m_R4ScanTimeUnitLbl                 .Enabled = false;
                    m_R4StepAutoChkBox                  .Enabled = ((ScanType)m_scanType.Value != ScanType.IPH);       
                    m_R4StepTxtBox                      .Enabled = ((ScanType)m_scanType.Value != ScanType.IPH);       
                    m_R4StepUnitLbl                     .Enabled = true;       
                    m_R4MeasTimeAutoChkBox              .Enabled = true;
                    m_R4MeasTimeTxtBox                  .Enabled = true;
                    m_R4MeasTimeUnitLbl                 .Enabled = true;

                    // range 5
                    m_R5ScanPointsAutoChkBox            .Enabled = false;
                    m_R5ScanPointsTxtBox                .Enabled = false;
                    m_R5ScanPointsUnitLbl               .Enabled = true;
                    m_R5ScanTimeAutoChkBox              .Enabled = false;
                    m_R5ScanTimeTxtBox                  .Enabled = false;
                    m_R5ScanTimeUnitLbl                 .Enabled = false;
                    m_R5StepAutoChkBox                  .Enabled = ((ScanType)m_scanType.Value != ScanType.IPH);       
                    m_R5StepTxtBox                      .Enabled = ((ScanType)m_scanType.Value != ScanType.IPH);       
                    m_R5StepUnitLbl                     .Enabled = true;       
                    m_R5MeasTimeAutoChkBox              .Enabled = true;       
                    m_R5MeasTimeTxtBox                  .Enabled = true;    
                    m_R5MeasTimeUnitLbl                 .Enabled = true;
                }
            });
        }

        /// <summary>
        /// Mirrors an auto step rule into its range's pair of radio buttons. The sender's position
        /// in m_rangeAutoStepRules picks the range; RBWPts checks the PPRBW button, and any other
        /// mode checks the LogP button.
        /// </summary>
        private void RangeAutoStepRules_ValueChanged(object sender, EventArgs e)
        {
            // The update is deferred through SafeBeginInvoke, as in StepTimeCtrl_ValueChanged. The
            // lambda captures sender and looks it up when it runs.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // At most one of the five index tests below can match, and an index outside 0 to 4
                // leaves every radio button unchanged. For example, the third rule in
                // m_rangeAutoStepRules yields 2 and updates the R3 pair.
                int index = m_rangeAutoStepRules.FindIndex(sender);

                if (index == 0)
                {
                    // Both buttons of the pair are written each time, so exactly one ends up
                    // checked, whatever was set before.
                    if ((RangeAutoStepMode)m_rangeAutoStepRules[0].Value == RangeAutoStepMode.RBWPts)
                    {
                        m_R1PPRBWRdBtn.Checked = true;
                        m_R1LogPRdBtn.Checked = false;
                    }
                    else
                    {
                        m_R1PPRBWRdBtn.Checked = false;
                        m_R1LogPRdBtn.Checked = true;
                    }
                }

                // Each block reads the rule at its own index instead of casting sender, so the
                // index test and the array position must agree.
                if (index == 1)
                {
                    if ((RangeAutoStepMode)m_rangeAutoStepRules[1].Value == RangeAutoStepMode.RBWPts)
                    {
                        m_R2PPRBWRdBtn.Checked = true;
                        m_R2LogPRdBtn.Checked = false;
                    }
                    else
                    {
                        m_R2PPRBWRdBtn.Checked = false;
                        m_R2LogPRdBtn.Checked = true;
                    }
                }

                if (index == 2)
                {
                    if ((RangeAutoStepMode)m_rangeAutoStepRules[2].Value == RangeAutoStepMode.RBWPts)
                    {
                        m_R3PPRBWRdBtn.Checked = true;
                        m_R3LogPRdBtn.Checked = false;
                    }
                    else
                    {
                        m_R3PPRBWRdBtn.Checked = false;
                        m_R3LogPRdBtn.Checked = true;
                    }
                }

                if (index == 3)
                {
                    if ((RangeAutoStepMode)m_rangeAutoStepRules[3].Value == RangeAutoStepMode.RBWPts)
                    {
                        m_R4PPRBWRdBtn.Checked = true;
                        m_R4LogPRdBtn.Checked = false;
                    }
                    else
                    {
                        m_R4PPRBWRdBtn.Checked = false;
                        m_R4LogPRdBtn.Checked = true;
                    }
                }

                if (index == 4)
                {
                    if ((RangeAutoStepMode)m_rangeAutoStepRules[4].Value == RangeAutoStepMode.RBWPts)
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
            });
        }


        /// <summary>
        /// Call back for the TextBox.GotFocus event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FocusChanged(object sender, EventArgs e)
        {
            // Selects all text in currentControl, a field set elsewhere, not in sender. The test
            // compares exact runtime types, so a subclass of TextBox or ParameterComboBox matches
            // neither branch, and any other control type is left alone.
            if (currentControl.GetType() == typeof(ParameterComboBox))
            {
                ((ParameterComboBox)currentControl).SelectAll();
            }
            else if (currentControl.GetType() == typeof(TextBox))
            {
                ((TextBox)currentControl).SelectAll();
            }
        }


        /// <summary>
        /// FocusChanged call back for R1Start
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void R1StartTxtBox_GotFocus(object sender, EventArgs e)
        {
            // Text selection runs first. Then m_selectedRange is set to 1, which the lookups below
            // turn into array index 0, so this assignment must come before them.
            FocusChanged(sender, e);

            m_selectedRange.Value = 1;
            // When the soft panel already shows the Scan Table context, it pages forward until
            // page 1 is current. Otherwise it switches context with a ScanTablePanelInfo
            // activation that names page 1 directly.
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // The loop stops only when CurrentPage equals 1, so it relies on NextPage
                // eventually reaching that page.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }

                // The selection and active function are reassigned only when range 1's start
                // parameter is not already selected, so refocusing the same box leaves the active
                // function as it is. Start maps to InfoList[3].
                if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = parentView.PanelBase.CurrentContextInfo.InfoList[3];
                }
            }
            else
            {
                // The page argument passed here matches the page the other branch pages to, so
                // both paths target the same page.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), parentView, 1));
                if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = parentView.PanelBase.CurrentContextInfo.InfoList[3];
                }
            }
        }


        /// <summary>
        /// FocusChnaged call back for R1Stop
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void R1StopTxtBox_GotFocus(object sender, EventArgs e)
        {
            // Follows the same flow as R1StartTxtBox_GotFocus, for range 1's stop parameter on
            // page 1 with InfoList[4].
            FocusChanged(sender, e);

            // Like every focus handler here, it selects range 1, whichever range was selected
            // before.
            m_selectedRange.Value = 1;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }

                // The index is 0, so m_rangeStop[0], range 1's stop parameter, becomes the
                // selected object.
                if (parentView.ActiveFunction.SelectedObject != m_rangeStop[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStop[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = parentView.PanelBase.CurrentContextInfo.InfoList[4];
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), parentView, 1));
                if (parentView.ActiveFunction.SelectedObject != m_rangeStop[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStop[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = parentView.PanelBase.CurrentContextInfo.InfoList[4];
                }
            }
        }


        /// <summary>
        /// FocusChanged call back for R1RBW
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void R1RBWTxtBox_GotFocus(object sender, EventArgs e)
        {
            // RBW uses page 1 and InfoList[5]. Start, Stop and RBW are the page-1 entries; every
            // other focus handler here uses page 2.
            FocusChanged(sender, e);

            m_selectedRange.Value = 1;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }

                // m_rangeRBW[0] is compared and assigned, and the active function changes only
                // when the selection changes.
                if (parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = parentView.PanelBase.CurrentContextInfo.InfoList[5];
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), parentView, 1));
                if (parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = parentView.PanelBase.CurrentContextInfo.InfoList[5];
                }
            }
        }


        /// <summary>
        /// FocusChanged call back for R1Step
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void R1StepTxtBox_GotFocus(object sender, EventArgs e)
        {
            // Step size uses page 2 and InfoList[10]. The step and scan-points handlers both set
            // InfoList[10] as the active function but select different objects, m_rangeStep and
            // m_rangeScanPoints. StepTimeCtrl_ValueChanged enables only one of those two text
            // boxes in each step-time mode.
            FocusChanged(sender, e);

            m_selectedRange.Value = 1;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // The paging target is 2 here, unlike the page-1 handlers above, and the
                // SetContext call below also names page 2.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }

                if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = parentView.PanelBase.CurrentContextInfo.InfoList[10];
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), parentView, 2));
                if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = parentView.PanelBase.CurrentContextInfo.InfoList[10];
                }
            }
        }

        /// <summary>
        /// FocusChanged call back for R1ScanPoints
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void R1ScanPointsTxtBox_GotFocus(object sender, EventArgs e)
        {
            // Scan points share page 2 and InfoList[10] with step size; the selected object is
            // m_rangeScanPoints[0].
            FocusChanged(sender, e);

            m_selectedRange.Value = 1;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }

                if (parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = parentView.PanelBase.CurrentContextInfo.InfoList[10];
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), parentView, 2));
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = parentView.PanelBase.CurrentContextInfo.InfoList[10];
                }
            }
        }


        /// <summary>
        /// FocusChanged call back for R1ScanTime
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void R1ScanTimeTxtBox_GotFocus(object sender, EventArgs e)
        {
            // Scan time uses InfoList[9], the same entry as measure time below. In DynamicRange
            // mode scan time is the enabled one, and in the other mode measure time is.
            FocusChanged(sender, e);

            m_selectedRange.Value = 1;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }

                // Range 1's scan-time parameter, m_rangeScanTime[0], becomes the selected object
                // unless it already is.
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = parentView.PanelBase.CurrentContextInfo.InfoList[9];
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), parentView, 2));
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = parentView.PanelBase.CurrentContextInfo.InfoList[9];
                }
            }
        }


        /// <summary>
        /// FocusChanged call back for R1MeasTime
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void R1MeasTimeTxtBox_GotFocus(object sender, EventArgs e)
        {
            // Measure time goes to page 2 and InfoList[9], selecting m_rangeMeasTime[0].
            FocusChanged(sender, e);

            m_selectedRange.Value = 1;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }

                if (parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = parentView.PanelBase.CurrentContextInfo.InfoList[9];
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), parentView, 2));
                if (parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = parentView.PanelBase.CurrentContextInfo.InfoList[9];
                }
            }
        }


        /// <summary>
        /// FocusChanged call back for R1Atten
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void R1AttenTxtBox_GotFocus(object sender, EventArgs e)
        {
            // Attenuation uses page 2 and InfoList[12]. Its text box's enabled state is not set by
            // StepTimeCtrl_ValueChanged, so the step-time mode does not affect it.
            FocusChanged(sender, e);

            m_selectedRange.Value = 1;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }

                if (parentView.ActiveFunction.SelectedObject != m_rangeAtten[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeAtten[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = parentView.PanelBase.CurrentContextInfo.InfoList[12];
                }
            }
            else
            {
                // As in the other handlers, switching context names the page directly instead of
                // paging forward.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), parentView, 2));
                if (parentView.ActiveFunction.SelectedObject != m_rangeAtten[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeAtten[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = parentView.PanelBase.CurrentContextInfo.InfoList[12];
                }
            }
        }

        #endregion Callback

 
    }
}
