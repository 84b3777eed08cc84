// Stand-in for the application's blank panel: a titled panel with no keys, shown where a key has nothing to offer.
namespace Agilent.SA.Application {
    public class BlankPanelInfo : SoftPanelInfo {
        public BlankPanelInfo(string title, int helpContext) : base(null, title, helpContext) {
            Title = title;
            HelpContext = helpContext;
        }
    }
}
