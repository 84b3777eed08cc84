// Stand-in for the host's EscLanPanelInfo: the LAN source panel of the external source control; a plain panel with its title (the host's own keys are not rebuilt).
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class EscLanPanelInfo : SoftPanelInfo {
        public EscLanPanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
            Name = "EscLanPanelInfo";
            Title = "LAN";
        }
    }
}
