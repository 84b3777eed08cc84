// Stand-in for the host's Save panel: a Trace key that opens the measurement's trace save panel, a Sequence key the sequence save panel.
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class SavePanelInfo : SoftPanelInfo {
        protected IBranchSoftKeyInfo _trace;
        protected IBranchSoftKeyInfo _sequence;

        public SavePanelInfo(IDataDictionary data) : base(data, data) {
            Title = "Save";
            _trace = AddBranchKey(BranchStyle.Normal, "Trace", new SoftPanelActivationInfo(TracePanelType, data));
            _sequence = AddBranchKey(BranchStyle.Normal, "Sequence", new SoftPanelActivationInfo(typeof(SaveSequencePanel)));
        }

        protected virtual Type TracePanelType {
            get { return typeof(SaveTracePanelInfo); }
        }
    }
}
