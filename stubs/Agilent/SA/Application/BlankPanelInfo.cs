// Stand-in for the host's blank panel: a panel with a title (args[0]) and a help topic (args[1]) and no keys, shown where a hard key has no menu.
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class BlankPanelInfo : SoftPanelInfo {
        public BlankPanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
            Name = "BlankPanelInfo";
            Title = args != null && args.Length > 0 ? args[0] as string : null;
            if (args != null && args.Length > 1 && args[1] is int)
                HelpContext = (int)args[1];
        }
        public BlankPanelInfo(string title, int helpContext) : base(null) {
            Name = "BlankPanelInfo";
            Title = title;
            HelpContext = helpContext;
        }
    }
}
