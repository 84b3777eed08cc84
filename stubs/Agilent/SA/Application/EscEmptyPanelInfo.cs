// Stand-in for the host's EscEmptyPanelInfo: the source panel shown when no source option is licensed; a plain panel with its title (the host's own keys are not rebuilt).
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class EscEmptyPanelInfo : SoftPanelInfo {
        public EscEmptyPanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
            Name = "EscEmptyPanelInfo";
            Title = "Source";
        }
    }
}
