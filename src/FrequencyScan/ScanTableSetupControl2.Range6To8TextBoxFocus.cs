/*
 * Keeps the soft-key panel in step with whichever scan-table field gains keyboard focus, for range
 * 6 (auto-step and preamp fields), all of range 7, and the first three fields of range 8. Each
 * handler calls FocusChanged first and then stores the one-based range number in m_selectedRange,
 * which the per-range arrays are read through at Value - 1. Start, stop, RBW, step, point, time
 * and attenuation fields use the panel titled "Scan Table". The PPRBW and log-percent fields first
 * switch that range's auto-step mode and then use RangeStepAutoRulesPanelInfo. The preamp combo
 * boxes only make sure RangeInternalPreampPanelInfo is current. Value fields pair a per-range
 * object, assigned to ActiveFunction.SelectedObject, with a fixed InfoList index made the active
 * soft key, so each pair must be changed together.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using AppControls = Agilent.SA.Application.Controls;
using Agilent.SA.Types;
using KeysightData = Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan
{
    /// <summary>
    /// Window for setting up a scan table
    /// </summary>
    public partial class ScanTableSetupControl2 : AppControls.ResultControl
    {
        /// <summary>
        /// Range 6 points-per-RBW field. Because m_selectedRange becomes 6, every per-range array
        /// below is read at index 5, since the range numbers start at 1 and the arrays at 0.
        /// </summary>
        private void R6PPRBWTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 6;
            // The auto-step mode is written before the panel check, so the range switches to PPRBW
            // whether or not the auto-rules panel is already open.
            m_rangeAutoStepRules[m_selectedRange.Value - 1].Value = RangeAutoStepMode.PPRBW;
            // This panel is recognised by its Name, while the scan-table handlers compare Title.
            // Any other current context falls to the else branch and activates the auto-rules
            // panel.
            if ((parentView.PanelBase.CurrentContext).Name == "RangeStepAutoRulesPanelInfo")
            {
                // When this range's PPRBW object is already selected, both assignments are
                // skipped, so focusing the same field again leaves the active soft key as it is.
                if (parentView.ActiveFunction.SelectedObject != m_rangePPRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangePPRBW[m_selectedRange.Value - 1];
                    // InfoList[0] is the soft key paired with PPRBW. The explicit cast throws
                    // InvalidCastException if that entry does not implement
                    // IActiveFunctionSoftKeyInfo.
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[0];
                }
            }
            else
            {
                // Activates the auto-rules panel with the "PPRBW" argument, the parent view and 1.
                // In this branch the selection below is assigned without first comparing it to the
                // current selected object.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeStepAutoRulesPanelInfo), new object[] { "PPRBW", parentView }, 1));
                parentView.ActiveFunction.SelectedObject = m_rangePPRBW[m_selectedRange.Value - 1];
                parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[0];
            }
        }
        /// <summary>
        /// Range 6 log-percent field. It follows the same flow as the PPRBW handler, but sets the
        /// mode to LogPercent and makes InfoList[1], the second soft key, active.
        /// </summary>
        private void R6LogPTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 6;
            // Focusing this field overrides a PPRBW mode set by the neighbouring field, because
            // both write m_rangeAutoStepRules[5].
            m_rangeAutoStepRules[m_selectedRange.Value - 1].Value = RangeAutoStepMode.LogPercent;
            if ((parentView.PanelBase.CurrentContext).Name == "RangeStepAutoRulesPanelInfo")
            {
                if (parentView.ActiveFunction.SelectedObject != m_rangeLogPercent[m_selectedRange.Value - 1])
                {
                    m_rangeAutoStepRules[m_selectedRange.Value - 1].Value = RangeAutoStepMode.LogPercent;
                    parentView.ActiveFunction.SelectedObject = m_rangeLogPercent[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[1];
                }
            }
            else
            {
                // The "LogP" argument separates this activation from the "PPRBW" one. Both pass 1
                // as the last argument.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeStepAutoRulesPanelInfo), new object[] { "LogP", parentView }, 1));
                parentView.ActiveFunction.SelectedObject = m_rangeLogPercent[m_selectedRange.Value - 1];
                parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[1];
            }
        }
        /// <summary>
        /// Range 6 internal preamp combo box. Only the selected range and the current panel change
        /// here; no selected object or active soft key is assigned.
        /// </summary>
        private void R6IntpreampComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 6;
            // SetContext runs only when the preamp panel is not already current, so refocusing the
            // combo box does not activate it again. This activation passes no trailing number,
            // unlike the others.
            if ((parentView.PanelBase.CurrentContext).Name != "RangeInternalPreampPanelInfo")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeInternalPreampPanelInfo), new object[] { parentView }));
            }
        }
        /// <summary>
        /// Range 7 start field. If the panel titled "Scan Table" is already current, it is paged to
        /// page 1 and reused. Otherwise ScanTablePanelInfo is activated. Either way,
        /// m_rangeStart[6] is selected with soft key InfoList[3].
        /// </summary>
        private void R7StartTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 7;
            // The Title must equal "Scan Table" exactly. Any other current context, including the
            // auto-rules and preamp panels, falls to SetContext.
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // Calls NextPage repeatedly and stops only when CurrentPage reads 1. If page 1 is
                // already showing, the body never runs.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                // Unlike the auto-rules handlers, both branches here guard the assignment. A
                // selection that already matches is therefore left alone, even right after
                // SetContext.
                if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[3];
                }
            }
            else
            {
                // The trailing 1 is the same number the other branch waits for in CurrentPage, so
                // both paths end on the same page.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 1));
                if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[3];
                }
            }
        }
        /// <summary>
        /// Range 7 stop field. It follows the start-field flow on page 1, with m_rangeStop[6] and
        /// soft key InfoList[4].
        /// </summary>
        private void R7StopTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 7;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                if (parentView.ActiveFunction.SelectedObject != m_rangeStop[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStop[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[4];
                }
            }
            else
            {
                // Reached from any context not titled "Scan Table". The page argument stays 1
                // because the stop field shares page 1 with start and RBW.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 1));
                if (parentView.ActiveFunction.SelectedObject != m_rangeStop[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStop[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[4];
                }
            }
        }
        /// <summary>
        /// Range 7 RBW field, the last of the page-1 fields. It uses m_rangeRBW[6] and soft key
        /// InfoList[5].
        /// </summary>
        private void R7RBWTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 7;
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
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 1));
                if (parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[5];
                }
            }
        }
        /// <summary>
        /// Range 7 step field, the first field here that targets page 2. The page number appears
        /// both in the while condition and in the SetContext argument, and the two must change
        /// together.
        /// </summary>
        private void R7StepTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 7;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // Loops on NextPage until CurrentPage reads 2. For example, starting from page 1,
                // it keeps advancing until page 2 is showing.
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    // InfoList[10] is the soft key made active for the step object on page 2.
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
                }
            }
            else
            {
                // Activates the scan-table panel with 2 as the trailing argument, matching the
                // page the other branch pages to.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));
                if (parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[10];
                }
            }
        }
        /// <summary>
        /// Range 7 scan-points field on page 2. It selects m_rangeScanPoints[6] and activates
        /// InfoList[10], the same soft-key index the step handler uses.
        /// </summary>
        private void R7ScanPointsTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 7;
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
        /// Range 7 scan-time field on page 2. It selects m_rangeScanTime[6] and activates soft key
        /// InfoList[9].
        /// </summary>
        private void R7ScanTimeTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 7;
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
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));
                if (parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[9];
                }
            }
        }
        /// <summary>
        /// Range 7 MeasTime field on page 2. It selects m_rangeMeasTime[6] and activates
        /// InfoList[9], the same index as the scan-time handler.
        /// </summary>
        private void R7MeasTimeTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 7;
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
        /// Range 7 Atten field on page 2. It uses m_rangeAtten[6] and InfoList[12], the highest
        /// soft-key index in these handlers, so that panel's list must hold at least 13 entries or
        /// the indexer fails.
        /// </summary>
        private void R7AttenTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 7;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                if (parentView.ActiveFunction.SelectedObject != m_rangeAtten[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeAtten[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[12];
                }
            }
            else
            {
                // Same activation as the other page-2 fields. After it, the comparison below still
                // skips the assignment if the Atten object is already selected.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));
                if (parentView.ActiveFunction.SelectedObject != m_rangeAtten[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeAtten[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[12];
                }
            }
        }
        /// <summary>
        /// Range 7 PPRBW field. It matches the range 6 handler, except that index 6 of
        /// m_rangeAutoStepRules and m_rangePPRBW is used.
        /// </summary>
        private void R7PPRBWTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 7;
            // Writing the mode on every focus means alternating between this field and the LogP
            // field flips the range's mode each time, for example LogPercent, then PPRBW, then
            // LogPercent again.
            m_rangeAutoStepRules[m_selectedRange.Value - 1].Value = RangeAutoStepMode.PPRBW;
            if ((parentView.PanelBase.CurrentContext).Name == "RangeStepAutoRulesPanelInfo")
            {
                if (parentView.ActiveFunction.SelectedObject != m_rangePPRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangePPRBW[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[0];
                }
            }
            else
            {
                // Activates the auto-rules panel with "PPRBW" and page argument 1. InfoList[0] is
                // then read from the newly current context info.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeStepAutoRulesPanelInfo), new object[] { "PPRBW", parentView }, 1));
                parentView.ActiveFunction.SelectedObject = m_rangePPRBW[m_selectedRange.Value - 1];
                parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[0];
            }
        }
        /// <summary>
        /// Range 7 log-percent field. It sets m_rangeAutoStepRules[6] to LogPercent and selects
        /// m_rangeLogPercent[6] with soft key InfoList[1].
        /// </summary>
        private void R7LogPTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 7;
            m_rangeAutoStepRules[m_selectedRange.Value - 1].Value = RangeAutoStepMode.LogPercent;
            if ((parentView.PanelBase.CurrentContext).Name == "RangeStepAutoRulesPanelInfo")
            {
                if (parentView.ActiveFunction.SelectedObject != m_rangeLogPercent[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeLogPercent[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[1];
                }
            }
            else
            {
                // In this branch, the selection and active soft key are assigned without the
                // comparison used in the branch above.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeStepAutoRulesPanelInfo), new object[] { "LogP", parentView }, 1));
                parentView.ActiveFunction.SelectedObject = m_rangeLogPercent[m_selectedRange.Value - 1];
                parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[1];
            }
        }
        /// <summary>
        /// Range 7 internal preamp combo box. Like range 6, it only records the range and shows the
        /// preamp panel when it is not already current.
        /// </summary>
        private void R7IntpreampComboBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 7;
            if ((parentView.PanelBase.CurrentContext).Name != "RangeInternalPreampPanelInfo")
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RangeInternalPreampPanelInfo), new object[] { parentView }));
            }
        }
        /// <summary>
        /// Range 8 start field. Index 7 is the highest used in these handlers, so m_rangeStart,
        /// m_rangeStop and m_rangeRBW need at least eight elements.
        /// </summary>
        private void R8StartTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 8;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                // The same page-1 loop as in the range 7 start handler. It ends only when
                // CurrentPage reads 1.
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
                // Page argument 1 again. Range 8 start shares soft key InfoList[3] with range 7,
                // and only the selected object differs between them.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 1));
                if (parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[3];
                }
            }
        }
        /// <summary>
        /// Range 8 stop field. It uses page 1, m_rangeStop[7] and soft key InfoList[4].
        /// </summary>
        private void R8StopTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 8;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                if (parentView.ActiveFunction.SelectedObject != m_rangeStop[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStop[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[4];
                }
            }
            else
            {
                // Activates the scan-table panel on page 1 before selecting this range's stop
                // object.
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 1));
                if (parentView.ActiveFunction.SelectedObject != m_rangeStop[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStop[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[4];
                }
            }
        }
        /// <summary>
        /// Range 8 RBW field. It uses page 1, m_rangeRBW[7] and soft key InfoList[5], following the
        /// same guarded flow as the other scan-table handlers.
        /// </summary>
        private void R8RBWTxtBox_GotFocus(object sender, EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 8;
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
                // Reached when the current context's Title is not "Scan Table". The guarded
                // assignment below then selects m_rangeRBW[7].
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 1));
                if (parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)parentView.PanelBase.CurrentContextInfo.InfoList[5];
                }
            }
        }
    }
}
