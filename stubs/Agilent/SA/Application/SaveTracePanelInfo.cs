// Stand-in for the host's Save > Trace panel: a Trace key that opens the trace selection panel, and a Save key that marks which trace the save takes.
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class SaveTracePanelInfo : SoftPanelInfo {
        protected IBranchSoftKeyInfo m_trace;
        /// <summary>The trace chosen (1-based); its maximum bounds the trace keys.</summary>
        protected IIntParameter _surrogateTraceSelected = new IntParameter("SaveTraceSelected", 1, 1, 6);
        protected IIntParameter _selectedTrace;

        public SaveTracePanelInfo(IDataDictionary data) : base(data, data) {
            _selectedTrace = _surrogateTraceSelected;
            Title = "Save Trace";
            m_trace = AddBranchKey(BranchStyle.ChangeSecondLabelStatically, "Trace");
            m_trace.BranchContext = new SoftPanelActivationInfo(TraceSelectionPanelType, data, _surrogateTraceSelected);
            AddImmediateActionKey(ImmediateActionStyle.Immediate, "Save").Click = (s, e) => SetTraceSaveFlag();
        }

        /// <summary>The panel the Trace key opens, built with the dictionary and the selected trace.</summary>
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

        /// <summary>Marks the trace the save takes.</summary>
        protected virtual void SetTraceSaveFlag() {
        }
    }
}
