// Stand-in for the host's Save panel: a Trace key that opens the measurement's trace save panel.
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class SavePanelInfo : SoftPanelInfo {
        public SavePanelInfo(IDataDictionary data) : base(data, data) {
            Title = "Save";
            AddBranchKey(BranchStyle.Normal, "Trace", new SoftPanelActivationInfo(TracePanelType, data));
        }

        protected virtual Type TracePanelType {
            get { return typeof(SaveTracePanelInfo); }
        }
    }
}
