// Stand-in for the host's EscGpibAddressPanelInfo: the GPIB address panel of the external source control; a plain panel with its title (the host's own keys are not rebuilt).
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class EscGpibAddressPanelInfo : SoftPanelInfo {
        public EscGpibAddressPanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
            Name = "EscGpibAddressPanelInfo";
            Title = "GPIB Address";
        }
    }
}
