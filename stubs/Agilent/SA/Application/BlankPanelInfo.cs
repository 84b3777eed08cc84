// Stand-in for the host's BlankPanelInfo: a panel with a title and no keys, for a hard key that has no menu in a measurement.
namespace Agilent.SA.Application {
    public class BlankPanelInfo : SoftPanelInfo {
        public BlankPanelInfo(string title, int helpContext) : base(null) {
            Name = "BlankPanelInfo";
            Title = title;
            HelpContext = helpContext;
        }
    }
}
