// Stand-in for the host's EscSelectSourcePanelInfo: the select source panel of the external source control; a plain panel with its title (the host's own keys are not rebuilt).
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class EscSelectSourcePanelInfo : SoftPanelInfo {
        public EscSelectSourcePanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
            Name = "EscSelectSourcePanelInfo";
            Title = "Select Source";
        }
    }
}
