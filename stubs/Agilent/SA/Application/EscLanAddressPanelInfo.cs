// Stand-in for the host's EscLanAddressPanelInfo: the LAN address panel of the external source control; a plain panel with its title (the host's own keys are not rebuilt).
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class EscLanAddressPanelInfo : SoftPanelInfo {
        public EscLanAddressPanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
            Name = "EscLanAddressPanelInfo";
            Title = "LAN Address";
        }
    }
}
