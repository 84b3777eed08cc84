/*
 * Builds the trace soft panel. It holds a pulldown that writes the "Selected Trace" parameter,
 * choosing among the measured, second measured and exceeded-limit traces. A branch key opens
 * ViewBlankPanelInfo, and an immediate key resets the exceeded-limit trace through a callback
 * stored in the data dictionary. UpdateContext turns the selected trace's update and display flags
 * into the View/Blank key's supplemental text. It runs once during construction and again whenever
 * the selected trace or any of the first three update/display flags changes.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Apd
{
    public class TracePanelInfo : SoftPanelInfo
    {
        IOneOfNMenuSoftKeyInfo m_selectTrace;
        IImmediateActionSoftKeyInfo m_resetExceededLimit;
        IBranchSoftKeyInfo m_viewBlank;

        public TracePanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data)
        {
            Title = SoftpanelResources.Trace;
            HelpContext = HelpContexts.TraceView;

            m_selectTrace = SoftKeyInfoFactory.CreateInstance(m_selectTrace);
            m_selectTrace.ButtonStyle = OneOfNBranchStyle.ParameterPulldown;
            m_selectTrace.MenuTitle = SoftpanelResources.SelectTrace;
            m_selectTrace.LabelText1 = SoftpanelResources.SelectTrace;
            // Binding the pulldown to this enum parameter means a choice in the menu writes the
            // selected trace directly, which in turn fires UpdateContext.
            m_selectTrace.Param = _dataDictionary.SafeGet<IEnumParameter>("Selected Trace");
            m_selectTrace.HelpContext = HelpContexts.TraceSelectTrace;
            m_selectTrace.Add(TraceType.MEASURED, SoftpanelResources.Measured);
            m_selectTrace.Add(TraceType.MEASURED2, SoftpanelResources.Measured2);
            m_selectTrace.Add(TraceType.EXCESSLIMITEXCEEDED, SoftpanelResources.ExceededLimit);
            m_selectTrace.Position = 0;
            base.Add(m_selectTrace);

            //Creating the View-Blank softkey panel information

            m_viewBlank = AddBranchKey(Agilent.SA.AppCommon.BranchStyle.CustomBranch, SoftpanelResources.ViewBlank);
            // Pressing this key activates a ViewBlankPanelInfo panel, where the flags this key
            // summarises are edited.
            m_viewBlank.BranchContext = new SoftPanelActivationInfo(typeof(ViewBlankPanelInfo));
            m_viewBlank.Position = 5;
            m_viewBlank.HelpContext = HelpContexts.ViewBlank;

            m_resetExceededLimit = AddImmediateActionKey(Agilent.SA.AppCommon.ImmediateActionStyle.HotFocus, SoftpanelResources.ResetExceededLimit);
            m_resetExceededLimit.Position = 6;
            m_resetExceededLimit.HelpContext = HelpContexts.TrcViewResetExceeded;
            m_resetExceededLimit.Click = OnResetExceededLimitClick;

            // This call fills in the supplemental text at once; the event handlers below only
            // react to later changes.
            UpdateContext(this, null);

            IBooleanParameterArray traceUpdate = _dataDictionary.SafeGet("Trace Update") as IBooleanParameterArray;
            IBooleanParameterArray traceDisplay = _dataDictionary.SafeGet("Trace Display") as IBooleanParameterArray;

            AddEventInfo(_dataDictionary["Selected Trace"], UpdateContext, "AfterValueChanged");
            // Indices 0 to 2 match the three traces offered in the pulldown, so a flag change on
            // any of them refreshes the label.
            for (int i = 0; i < 3; i++)
            {
                AddEventInfo(traceUpdate[i], UpdateContext, "AfterValueChanged");
                AddEventInfo(traceDisplay[i], UpdateContext, "AfterValueChanged");
            }
        }

        private void UpdateContext(object sender, EventArgs e)
        {
            IEnumParameter selTrace = _dataDictionary.SafeGet<IEnumParameter>("Selected Trace");
            IBooleanParameterArray traceUpdate = _dataDictionary.SafeGet("Trace Update") as IBooleanParameterArray;
            IBooleanParameterArray traceDisplay = _dataDictionary.SafeGet("Trace Display") as IBooleanParameterArray;

            // The selected-trace enum is 1-based; for example, a value of 2 reads element 1 of
            // each flag array.
            int index = Convert.ToInt32(selTrace.Value) - 1;

            // Update on with display on shows Trace On; update on with display off shows
            // Background; update off with display on shows View; both off shows Blank.
            if (traceUpdate[index].Value)
            {
                if (traceDisplay[index].Value)
                {
                    //View Blank softkey must show "Trace On"
                    m_viewBlank.SetMultilineSupplemental(SoftpanelResources.TraceOn);
                }
                else
                {
                    //View Blank softkey must show "Background"
                    m_viewBlank.SetMultilineSupplemental(SoftpanelResources.Background);
                }
            }
            else
            {
                if (traceDisplay[index].Value)
                {
                    //View Blank softkey must show "View"
                    m_viewBlank.SetMultilineSupplemental(SoftpanelResources.View);
                }
                else
                {
                    //View Blank softkey must show "Blank"
                    m_viewBlank.SetMultilineSupplemental(SoftpanelResources.Blank);
                }
            }
        }

        private void OnResetExceededLimitClick(object sender, EventArgs e)
        {

            ImmediateAction immediateAction = _dataDictionary.SafeGet<Keysight.SA.Data.ImmediateAction>("Reset Exceeded Limit");
            if( immediateAction != null && immediateAction.CallbackDelegate != null)
            {
                // The reset callback takes no arguments, and nothing happens if the parameter or
                // its delegate is absent.
                immediateAction.CallbackDelegate.DynamicInvoke(new object[] {});
            }
        }
    }
}
