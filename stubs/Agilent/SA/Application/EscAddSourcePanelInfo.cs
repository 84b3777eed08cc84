// Stand-in for the host's EscAddSourcePanelInfo: the add source panel of the external source control; a plain panel with its title (the host's own keys are not rebuilt).
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class EscAddSourcePanelInfo : SoftPanelInfo {
        public EscAddSourcePanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
            Name = "EscAddSourcePanelInfo";
            Title = "Add Source";
        }
    }
}
