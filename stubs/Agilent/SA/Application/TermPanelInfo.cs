// Stand-in for the host's TermPanelInfo: the terminator (units) panel shown while a value is typed; a plain panel with its title (the host's own keys are not rebuilt).
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class TermPanelInfo : SoftPanelInfo {
        public TermPanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
            Name = "TermPanelInfo";
            Title = "Units";
        }
    }
}
