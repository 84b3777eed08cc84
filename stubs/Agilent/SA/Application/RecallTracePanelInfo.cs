// Stand-in for the host's Recall > Trace panel: a Trace key that opens the trace selection panel, and a Recall key that marks which trace the recall fills.
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class RecallTracePanelInfo : SoftPanelInfo {
        protected IBranchSoftKeyInfo m_trace;
        protected IIntParameter _selectedTrace = new IntParameter("RecallTraceSelected", 1, 1, 6);

        public RecallTracePanelInfo(IDataDictionary data) : base(data, data) {
            Title = "Recall Trace";
            m_trace = AddBranchKey(BranchStyle.ChangeSecondLabelStatically, "To Trace");
            m_trace.BranchContext = new SoftPanelActivationInfo(TraceSelectionPanelType, data, _selectedTrace);
            AddImmediateActionKey(ImmediateActionStyle.Immediate, "Recall").Click = (s, e) => SetTraceRecallFlag();
        }

        protected virtual Type TraceSelectionPanelType {
            get { return null; }
        }

        protected override void ConnectEvents() {
            base.ConnectEvents();
            SelectedTraceChanged();
            UpdateTraceKeyText();
        }

        protected virtual void SelectedTraceChanged() {
        }

        protected virtual void UpdateTraceKeyText() {
            m_trace.SupplementalText = SaveRecallRegister.TracePrefix + _selectedTrace.Value;
        }

        /// <summary>Marks the trace the recall fills.</summary>
        protected virtual void SetTraceRecallFlag() {
        }
    }
}
