// Stand-in for the host's blank soft panel: a panel with a title and help topic and no keys, for a hard key the measurement does not use.
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class BlankPanelInfo : SoftPanelInfo {
        public BlankPanelInfo(IDataDictionary data, string title, int helpContext) : base(data) {
            Title = title;
            HelpContext = helpContext;
        }
    }
}
