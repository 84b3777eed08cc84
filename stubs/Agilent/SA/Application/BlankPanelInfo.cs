// Stand-in for the host's BlankPanelInfo: a panel with its title and help topic and no keys, for a hard key a measurement does not use.
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class BlankPanelInfo : SoftPanelInfo {
        public BlankPanelInfo(IDataDictionary data, string title, int helpContext) : base(data, title, helpContext) {
            Name = "Blank";
            Title = title;
            HelpContext = helpContext;
        }
    }
}
