// Stand-in for the host's EscSourcePanelInfo: the external source control panel; its args are the view, the key state and the source list control; a plain panel with its title (the host's own keys are not rebuilt).
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class EscSourcePanelInfo : SoftPanelInfo {
        public EscSourcePanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
            Name = "EscSourcePanelInfo";
            Title = "Source";
        }
    }
}
