// Stand-in for the host's EscUSBPanelInfo: the USB source panel of the external source control; a plain panel with its title (the host's own keys are not rebuilt).
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class EscUSBPanelInfo : SoftPanelInfo {
        public EscUSBPanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
            Name = "EscUSBPanelInfo";
            Title = "USB";
        }
    }
}
