// Stand-in for the host's ScreenImagePanelInfo: a file panel of the save menus; a plain panel with its title (the host's own keys are not rebuilt).
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class ScreenImagePanelInfo : SoftPanelInfo {
        public ScreenImagePanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
            Name = "ScreenImagePanelInfo";
            Title = "Screen Image";
        }
    }
}
