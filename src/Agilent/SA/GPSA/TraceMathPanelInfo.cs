/*
 * Builds the trace math soft-key panel. Five one-of-N keys pick the math mode that is written into
 * the selected trace's MathType entry, one branch key opens trace selection and another opens the
 * operand panel. Every lookup is keyed by the selected trace: SelectedTrace.Value is one-based and
 * each lookup subtracts one, so trace 3 reads element 2 of MathType, MathLogOffset,
 * MathLogReference and both operand lists. When the selected trace changes, the handlers rebind
 * the mode list and the two log keys to the new trace and refresh both labels. ConnectEvents and
 * DisconnectEvents attach and detach the same handler set, and ActiveContext chooses which log key
 * becomes the active function.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System;
using System.Collections;

namespace Agilent.SA.GPSA
{
    public class TraceMathPanelInfo : SoftPanelInfo
    {
        #region Private variables/Definition of Soft-Keys on the Trace math panel
        protected IBranchSoftKeyInfo m_selectTrace;
        private IOneOfNSelectionSoftKeyInfo m_powerSum;
        private IBranchSoftKeyInfo m_traceOperands;
        private IOneOfNSelectionSoftKeyInfo m_off;
        private IOneOfNSelectionSoftKeyInfo m_powerDiff;
        private IActiveFunctionSoftKeyInfo m_logOffset;
        private IActiveFunctionSoftKeyInfo m_logDiff;

        /// <summary>
        /// Taken from the parameter group under the key "UserTraceGroup". Every key binding and
        /// handler reads the selected trace and its per-trace parameters from it.
        /// </summary>
        private UserTraceGroup _traceParam;

        /// <summary>
        /// Passed unchanged to the SelectTracePanelInfo and TraceOperandPanelInfo branches, so
        /// those panels work on the same UserTraceGroup.
        /// </summary>
        protected Hashtable _paramGroup;

        /// <summary>
        /// One-of-N group of the five math-mode keys. Its BindParameter is swapped to the selected
        /// trace's MathType entry whenever the trace changes.
        /// </summary>
        private OneOfNInfoList _keyList;
        #endregion

        #region Constructor
        /// <summary>
        /// The regular constructor for a TraceMathPanelInfo
        /// </summary>
        /// <param name="data">The IDataDictionary to use</param>
        public TraceMathPanelInfo(IDataDictionary data, Hashtable theParamGroup)
            : base(data, new object[] { data, theParamGroup })
        {
            this._paramGroup = theParamGroup;
            // The cast requires the group to hold a UserTraceGroup under this key, because AddKeys
            // dereferences it immediately.
            this._traceParam = (UserTraceGroup)this._paramGroup["UserTraceGroup"];
            AddKeys();
            // Assigned after AddKeys so that the log keys UpdateActiveFunction inspects already
            // exist.
            base.ActiveContext = (sender, e) => UpdateActiveFunction(sender, e);
        }
        #endregion

        #region Overridden methods

        protected override void ConnectEvents()
        {
            if (this._traceParam != null)
            {
                this._traceParam.SelectedTrace.AfterValueChanged += OnSelectedTraceValueChanged;
                this._traceParam.MathType.EnabledChanged += OnMathTypeEnabledChanged;

                // listen for the math type changes on the traces and operands.
                for (int index = 0; index < this._traceParam.TraceTypes.Size; index++)
                {
                    // Handlers are attached for every trace index, not only the selected one.
                    // OnMathOpChanged still reads only the selected trace, so a change on another
                    // trace rewrites the same text.
                    this._traceParam.MathOperand1[index].AfterValueChanged += OnMathOpChanged;
                    this._traceParam.MathOperand2[index].AfterValueChanged += OnMathOpChanged;
                }
            }
            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            if (this._traceParam != null)
            {
                this._traceParam.SelectedTrace.AfterValueChanged -= OnSelectedTraceValueChanged;
                this._traceParam.MathType.EnabledChanged -= OnMathTypeEnabledChanged;

                // This loop must mirror the one in ConnectEvents so that every operand handler
                // attached there is removed here.
                for (int index = 0; index < this._traceParam.TraceTypes.Size; index++)
                {
                    this._traceParam.MathOperand1[index].AfterValueChanged -= OnMathOpChanged;
                    this._traceParam.MathOperand2[index].AfterValueChanged -= OnMathOpChanged;
                }
            }
            base.DisconnectEvents();
        }
        #endregion

        #region Event handlers
        private void OnSelectedTraceValueChanged(object sender, EventArgs e)
        {
            // BindMathKeys also calls UpdateTraceOpKey, so the operand text and the trace label
            // both follow the new trace.
            BindMathKeys();
            UpdateTraceLabel();
        }

        private void OnMathOpChanged(object sender, EventArgs e)
        {
            UpdateTraceOpKey();
        }

        private void OnMathTypeEnabledChanged(object sender, EventArgs e)
        {
            // Only the operand branch and four mode keys follow MathType.Enabled. m_off and
            // m_selectTrace are not touched here.
            m_traceOperands.Enabled = this._traceParam.MathType.Enabled;
            m_logDiff.Enabled = this._traceParam.MathType.Enabled;
            m_logOffset.Enabled = this._traceParam.MathType.Enabled;
            m_powerDiff.Enabled = this._traceParam.MathType.Enabled;
            m_powerSum.Enabled = this._traceParam.MathType.Enabled;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Add the keys to this group
        /// </summary>
        protected virtual void AddKeys()
        {
            this.Title = ResourceCatalog.SoftpanelResources.MathTitle;

            // Keys must be created before any property below is set on them.
            m_selectTrace = SoftKeyInfoFactory.CreateInstance(m_selectTrace);
            m_powerSum = SoftKeyInfoFactory.CreateInstance(m_powerSum);
            m_traceOperands = SoftKeyInfoFactory.CreateInstance(m_traceOperands);
            m_off = SoftKeyInfoFactory.CreateInstance(m_off);
            m_powerDiff = SoftKeyInfoFactory.CreateInstance(m_powerDiff);
            m_logOffset = SoftKeyInfoFactory.CreateInstance(m_logOffset);
            m_logDiff = SoftKeyInfoFactory.CreateInstance(m_logDiff);

            HelpContext = 3341;
            m_selectTrace.HelpContext = 3314;
            m_powerDiff.HelpContext = 3342;
            m_powerSum.HelpContext = 3343;
            m_logOffset.HelpContext = 3344; 
            m_logDiff.HelpContext = 3345;
            m_off.HelpContext = 3346;

            m_selectTrace.Name = "m_selectTrace";
            m_powerDiff.Name = "m_powerDiff";
            m_powerSum.Name = "m_powerSum";
            m_logOffset.Name = "m_logOffset";
            m_logDiff.Name = "m_logDiff";
            m_off.Name = "m_off";

            m_selectTrace.ButtonStyle = BranchStyle.HorizontalBranch;
            m_powerDiff.ButtonStyle = ImmediateActionStyle.HorizontalAdjustButton;
            m_powerSum.ButtonStyle = ImmediateActionStyle.HorizontalAdjustButton;
            m_logOffset.ButtonStyle = ActiveFunctionStyle.LabeledVerticalActivationButton;
            m_logDiff.ButtonStyle = ActiveFunctionStyle.LabeledVerticalActivationButton;
            m_off.ButtonStyle = default(ImmediateActionStyle);
            m_traceOperands.ButtonStyle = BranchStyle.LabeledVerticalBranch;

            m_selectTrace.SetMultilineLabels(ResourceCatalog.SoftpanelResources.SelectTrace);
            m_selectTrace.SetMultilineSupplemental(String.Format(ResourceCatalog.SoftpanelResources.TraceFormat, 1));
            m_powerDiff.SetMultilineLabels(ResourceCatalog.SoftpanelResources.PowerDiff);
            m_powerDiff.SetMultilineSupplemental(ResourceCatalog.SoftpanelResources.Op1MinusOp2);
            m_powerSum.SetMultilineLabels(ResourceCatalog.SoftpanelResources.PowerSum);
            m_powerSum.SetMultilineSupplemental(ResourceCatalog.SoftpanelResources.Op1PlusOp2);
            m_logOffset.SetMultilineLabels(ResourceCatalog.SoftpanelResources.LogOffset);
            m_logOffset.SetMultilineSupplemental(ResourceCatalog.SoftpanelResources.Op1PlusOffset);
            m_logDiff.SetMultilineLabels(ResourceCatalog.SoftpanelResources.LogDiff);
            m_logDiff.SetMultilineSupplemental(ResourceCatalog.SoftpanelResources.Op1MinusOp2PlusRef);
            m_off.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Off);
            m_traceOperands.SetMultilineLabels(ResourceCatalog.SoftpanelResources.TraceOperands);

            // Each mode key carries the same TraceMathMode that its Click handler writes, so the
            // key's data and its action agree.
            m_powerDiff.ButtonData = TraceMathMode.OpMinusOp;
            m_powerSum.ButtonData = TraceMathMode.OpPlusOp;
            m_logOffset.ButtonData = TraceMathMode.OpPlusOffsetLog;
            m_logDiff.ButtonData = TraceMathMode.OpMinusOpLog;
            m_off.ButtonData = TraceMathMode.Off;

            // update the enabled-ness of these based upon the incoming Enabled state
            this.OnMathTypeEnabledChanged(this, EventArgs.Empty);

            // enabled/disabled clicks
            m_traceOperands.DisabledClick = (sender, e) => PostMessage(this._traceParam.MathType.DisabledErrorMessage);
            // Disabled clicks post MathType's DisabledErrorMessage as an advisory. m_off has only
            // a Click handler, and m_traceOperands has only a DisabledClick handler and its
            // branch.
            m_logDiff.DisabledClick = (sender, e) => PostMessage(this._traceParam.MathType.DisabledErrorMessage);
            m_logDiff.Click = (sender, e) => SetMathType(TraceMathMode.OpMinusOpLog);
            m_logOffset.DisabledClick = (sender, e) => PostMessage(this._traceParam.MathType.DisabledErrorMessage);
            m_logOffset.Click = (sender, e) => SetMathType(TraceMathMode.OpPlusOffsetLog);
            m_powerDiff.DisabledClick = (sender, e) => PostMessage(this._traceParam.MathType.DisabledErrorMessage);
            m_powerDiff.Click = (sender, e) => SetMathType(TraceMathMode.OpMinusOp);
            m_powerSum.DisabledClick = (sender, e) => PostMessage(this._traceParam.MathType.DisabledErrorMessage);
            m_powerSum.Click = (sender, e) => SetMathType(TraceMathMode.OpPlusOp);
            m_off.Click = (sender, e) => SetMathType(TraceMathMode.Off);
           
            // Both branches get the same data dictionary and parameter group, so the sub-panels
            // edit the same trace group as this panel.
            m_selectTrace.BranchContext = new SoftPanelActivationInfo(typeof(SelectTracePanelInfo), new object[] { this._dataDictionary, this._paramGroup });
            m_traceOperands.BranchContext = new SoftPanelActivationInfo(typeof(TraceOperandPanelInfo), new object[] { this._dataDictionary, this._paramGroup });

            this.Add(m_selectTrace);
            this.Add(m_powerDiff);
            this.Add(m_powerSum);
            this.Add(m_logOffset);
            this.Add(m_logDiff);
            this.Add(m_off);
            this.Add(m_traceOperands);

            // Built after the keys are added to the panel. Its binding decides which mode key
            // shows as selected for the current trace.
            _keyList = new OneOfNInfoList(m_powerDiff,
                                          m_powerSum,
                                          m_logOffset,
                                          m_logDiff,
                                          m_off);
            // The initial binding uses the trace selected at construction, and later changes go
            // through BindMathKeys. For example, SelectedTrace.Value 1 binds MathType[0].
            int index = this._traceParam.SelectedTrace.Value - 1;
            _keyList.BindParameter = this._traceParam.MathType[index];

            OneOfNInfoListCollection.Add(_keyList);

            // The log keys edit per-trace values: Log Offset edits the offset and Log Difference
            // edits the reference level.
            m_logOffset.SelectedDataParameter = this._traceParam.MathLogOffset[index];
            m_logDiff.SelectedDataParameter = this._traceParam.MathLogReference[index];

            // Fills the operand and trace labels now, because the change handlers only run on
            // later changes.
            UpdateTraceOpKey();

            UpdateTraceLabel();
        }

        private void SetMathType(TraceMathMode type)
        {
            int index = this._traceParam.SelectedTrace.Value - 1;
            // Writes only the selected trace's entry, which is the same parameter _keyList is
            // bound to.
            this._traceParam.MathType[index].Value = type;
        }

        private void BindMathKeys()
        {
            int index = this._traceParam.SelectedTrace.Value - 1;

            m_logOffset.SelectedDataParameter = this._traceParam.MathLogOffset[index];
            m_logDiff.SelectedDataParameter = this._traceParam.MathLogReference[index];
            // These are the same three bindings that end AddKeys, redone for the new index.
            // Without them, the keys would keep editing the previous trace.
            _keyList.BindParameter = this._traceParam.MathType[index];

            this.UpdateTraceOpKey();
        }

        private void PostMessage(string mesg)
        {
            // When no IMessageService is available, the message is dropped without error.
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            if (messageService != null)
            {
                messageService.PostAdvisoryMsg(mesg);
            }
        }

        private void UpdateTraceOpKey()
        {
            int index = this._traceParam.SelectedTrace.Value - 1;
            IEnumParameter op1 = this._traceParam.MathOperand1[index];
            IEnumParameter op2 = this._traceParam.MathOperand2[index];
            // The text is split across two supplemental lines. The first reads "[Op1=" plus op1's
            // ToString plus ",", and the second reads "Op2=" plus op2's ToString plus "]".
            string supp = "[Op1=" + op1.ToString() + ",";
            m_traceOperands.SupplementalText = supp;
            supp = "Op2=" + op2.ToString() + "]";
            m_traceOperands.SupplementalText2 = supp;
        }

        private void UpdateTraceLabel()
        {
            // Uses the one-based Value without subtracting one, so element 0 is shown as trace 1.
            int index = this._traceParam.SelectedTrace.Value;
            m_selectTrace.SetMultilineSupplemental(String.Format(ResourceCatalog.SoftpanelResources.TraceFormat, index));
        }

        private void UpdateActiveFunction(object sender, EventArgs e)
        {

            // Log Difference is checked before Log Offset, and whichever of the two is selected
            // becomes the active function. Any other mode clears the soft panel's active-function
            // selection.
            if (m_logDiff.KeyState == SoftKeyStates.Selected)
            {
                this.ActiveFunction = m_logDiff;
            }
            else if (m_logOffset.KeyState == SoftKeyStates.Selected)
            {
                this.ActiveFunction = m_logOffset;
            }
            else
            {
                // Clearing is skipped when the panel has no SoftPanel attached.
                if (this.SoftPanel != null)
                {
                    ((Agilent.SA.AppCommon.SoftPanel)this.SoftPanel).ActiveFunction.SelectedObject = null;
                }
            }
        }

        #endregion
    }
}
