// Stand-in for the host's ScreenImageThemesPanelInfo: a file panel of the save menus; a plain panel with its title (the host's own keys are not rebuilt).
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class ScreenImageThemesPanelInfo : SoftPanelInfo {
        public ScreenImageThemesPanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
            Name = "ScreenImageThemesPanelInfo";
            Title = "Themes";
        }
    }
}
