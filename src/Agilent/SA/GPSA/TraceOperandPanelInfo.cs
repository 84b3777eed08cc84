/*
 * Builds the operand sub-panel for trace math: two branch keys, one per operand, bound to the
 * selected trace's MathOperand1 and MathOperand2 entries. Each branch opens a WhichTracePanelInfo
 * and passes it a title, a help context, a mask that disables the trace being computed, and the
 * operand parameter to set. The trace index is read only while the keys are built, so the bindings
 * and activation data stay tied to the trace selected when this panel was constructed.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using System;
using System.Collections;

namespace Agilent.SA.GPSA
{
    internal class TraceOperandPanelInfo : SoftPanelInfo
    {
        private IOneOfNBranchSoftKeyInfo m_firstTrace;
        private IOneOfNBranchSoftKeyInfo m_secondTrace;
        private UserTraceGroup m_traceParam;
        private Hashtable _paramGroup;

        public TraceOperandPanelInfo(IDataDictionary data, Hashtable theParamGroup)
            : base(data, new object[] { data, theParamGroup })
        {
            this._paramGroup = theParamGroup;
            this.m_traceParam = (UserTraceGroup)this._paramGroup["UserTraceGroup"];
            this.AddKeys();
        }

        private void AddKeys()
        {
            this.Title = ResourceCatalog.SoftpanelResources.OperandsTitle;

            m_firstTrace = SoftKeyInfoFactory.CreateInstance(m_firstTrace);
            m_secondTrace = SoftKeyInfoFactory.CreateInstance(m_secondTrace);

            HelpContext = 3347;
            m_firstTrace.HelpContext = 3348;
            m_secondTrace.HelpContext = 3349;

            m_firstTrace.Name = "m_firstTrace";
            m_secondTrace.Name = "m_secondTrace";

            m_firstTrace.ButtonStyle = OneOfNBranchStyle.LabeledVerticalBranch;
            m_secondTrace.ButtonStyle = OneOfNBranchStyle.LabeledVerticalBranch;

            m_firstTrace.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Operand + " 1");
            // The readback starts as the trace 1 text. The bound enum parameter is assigned
            // further down.
            m_firstTrace.Readback1 = String.Format(ResourceCatalog.SoftpanelResources.TraceFormat, 1);

            m_secondTrace.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Operand + " 2");
            m_secondTrace.Readback1 = String.Format(ResourceCatalog.SoftpanelResources.TraceFormat, 1);

            m_firstTrace.BranchContext = this.GetTraceOperand1ActivationInfo();
            m_secondTrace.BranchContext = this.GetTraceOperand2ActivationInfo();

            // Converts the one-based selected trace to a zero-based index. For example, trace 2
            // binds element 1 of both operand lists.
            int index = this.m_traceParam.SelectedTrace.Value - 1;
            m_firstTrace.SelectedEnumParameter = this.m_traceParam.MathOperand1[index];
            m_secondTrace.SelectedEnumParameter = this.m_traceParam.MathOperand2[index];

            this.Add(m_firstTrace);
            this.Add(m_secondTrace);
        }

        private SoftPanelActivationInfo GetTraceOperand1ActivationInfo()
        {
            string title = ResourceCatalog.SoftpanelResources.OperandTitle + " 1";
            int selectedIndex = this.m_traceParam.SelectedTrace.Value - 1;
            Keysight.SA.Data.IEnumParameter op1 = this.m_traceParam.MathOperand1[selectedIndex];

            // The help context in this array equals m_firstTrace.HelpContext. The arguments go to
            // WhichTracePanelInfo in this order: dictionary, title, help contexts, disabled mask,
            // target parameter.
            return new SoftPanelActivationInfo(typeof(WhichTracePanelInfo), new object[] { _dataDictionary, title, new int[] { 3348 }, DisabledSelectedIn(), op1 });
        }

        private SoftPanelActivationInfo GetTraceOperand2ActivationInfo()
        {
            string title = ResourceCatalog.SoftpanelResources.OperandTitle + " 2";
            int selectedIndex = this.m_traceParam.SelectedTrace.Value - 1;
            Keysight.SA.Data.IEnumParameter op2 = this.m_traceParam.MathOperand2[selectedIndex];

            // Same as operand 1, but with m_secondTrace's help context and the MathOperand2 entry.
            return new SoftPanelActivationInfo(typeof(WhichTracePanelInfo), new object[] { _dataDictionary, title, new int[] { 3349 }, DisabledSelectedIn(), op2 });
        }

        /// <summary>
        /// Disables the selected trace used in a math calculation.
        /// </summary>
        /// <returns>Disabled items</returns>
        private bool[] DisabledSelectedIn()
        {
            int index = this.m_traceParam.SelectedTrace.Value - 1;
            // Six entries, one per trace, and only the selected trace's slot becomes false. For
            // example, SelectedTrace.Value 4 gives true, true, true, false, true, true. Values
            // outside 1 to 6 make the assignment throw IndexOutOfRangeException.
            bool[] activation = new bool[]{true, true, true, true, true, true};
            activation[index] = false;
            return activation;
        }
    }
}
