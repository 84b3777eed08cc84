// Stand-in for the host's blank soft panel: a panel with no keys, shown while another panel is rebuilt.
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class BlankKeyInfo : SoftPanelInfo {
        public BlankKeyInfo(IDataDictionary dic, object[] args) : base(dic, args) {
        }
    }
}
