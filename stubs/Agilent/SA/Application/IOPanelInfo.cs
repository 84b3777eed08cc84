// Stand-in for the host's IOPanelInfo: the Input/Output panel; its args are the view and the states of its keys; a plain panel with its title (the host's own keys are not rebuilt).
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class IOPanelInfo : SoftPanelInfo {
        public IOPanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
            Name = "IOPanelInfo";
            Title = "Input/Output";
        }
    }
}
