// Stand-in for the host's FileSortPanelInfo: a file panel of the save menus; a plain panel with its title (the host's own keys are not rebuilt).
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class FileSortPanelInfo : SoftPanelInfo {
        public FileSortPanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
            Name = "FileSortPanelInfo";
            Title = "Sort";
        }
    }
}
