// Stand-in for the host's ListViewEx: a WinForms list view with a title and header text (kept) and a fit-to-page switch (kept).
using System.Windows.Forms;

namespace Agilent.SA.Forms {
    [System.ComponentModel.DesignerCategory("")]
    public class ListViewEx : ListView {
        public bool FitToPage { get; set; }
        public string Header { get; set; }
        public string Title { get; set; }
    }
}
