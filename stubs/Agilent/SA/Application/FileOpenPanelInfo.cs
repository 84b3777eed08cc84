// Stand-in for the host's FileOpenPanelInfo: the file open panel; a plain panel with its title (the host's own keys are not rebuilt).
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class FileOpenPanelInfo : SoftPanelInfo {
        public FileOpenPanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
            Name = "FileOpenPanelInfo";
            Title = "Open";
        }
    }
}
