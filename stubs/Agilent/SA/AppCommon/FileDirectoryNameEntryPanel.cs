// Stand-in for the host's file name entry panel (the Save As / Open dialog's panel): keeps the folder and the name entered.
namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class FileDirectoryNameEntryPanel : SoftPanel {
        public string Directory { get; set; }
        public string FileName { get; set; }
    }
}
