// Stand-in for the host's Recall panel: a Trace key that opens the measurement's trace recall panel.
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class RecallPanel : SoftPanelInfo {
        public RecallPanel() : this(null) {
        }

        public RecallPanel(IDataDictionary data) : base(data, data) {
            Title = "Recall";
            AddBranchKey(BranchStyle.Normal, "Trace", new SoftPanelActivationInfo(RecallTracePanelType, data));
        }

        protected virtual Type RecallTracePanelType {
            get { return typeof(RecallTracePanelInfo); }
        }
    }
}
