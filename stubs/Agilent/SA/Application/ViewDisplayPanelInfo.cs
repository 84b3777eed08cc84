// Stand-in for the host's ViewDisplayPanelInfo: the base of a measurement's View/Display panel (a Display branch key; the measurement adds its view keys).
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class ViewDisplayPanelInfo : SoftPanelInfo {
        public ViewDisplayPanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
            Name = "ViewDisplay";
            Display = AddBranchKey(BranchStyle.Normal, "Display");
        }

        /// <summary>The branch key to the Display panel; the measurement sets where it leads.</summary>
        protected IBranchSoftKeyInfo Display { get; private set; }
    }
}
