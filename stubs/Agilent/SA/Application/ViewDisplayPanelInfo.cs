// Stand-in for the host's ViewDisplayPanelInfo: the base of a measurement's View/Display panel (the measurement adds its view keys).
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class ViewDisplayPanelInfo : SoftPanelInfo {
        public ViewDisplayPanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
            Name = "ViewDisplay";
        }
    }
}
