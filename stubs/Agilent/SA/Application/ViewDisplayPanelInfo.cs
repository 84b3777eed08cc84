// Stand-in for the host's ViewDisplayPanelInfo: the base of a measurement's View/Display panel (a Display branch key; the measurement adds its view keys).
using Agilent.SA.AppCommon;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class ViewDisplayPanelInfo : SoftPanelInfo {
        public ViewDisplayPanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
            Name = "ViewDisplay";
            Title = "View/Display";
            _measView = args != null && args.Length > 0 ? args[0] as MeasurementViewContainer : null;
            _display = AddBranchKey(BranchStyle.Normal, "Display");
            InitializePanel();
        }

        /// <summary>Adds the measurement's own keys beside Display; called at the end of construction.</summary>
        protected virtual void InitializePanel() {
        }

        /// <summary>The view container that opened the panel (its first argument), or null.</summary>
        protected MeasurementViewContainer _measView;

        /// <summary>The branch key to the Display panel; the measurement sets where it leads.</summary>
        protected IBranchSoftKeyInfo Display { get { return _display; } }

        protected IBranchSoftKeyInfo _display;
    }
}
