// Stand-in for the host's EscGpibPanelInfo: the GPIB source panel of the external source control; a plain panel with its title (the host's own keys are not rebuilt).
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class EscGpibPanelInfo : SoftPanelInfo {
        public EscGpibPanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
            Name = "EscGpibPanelInfo";
            Title = "GPIB";
        }
    }
}
