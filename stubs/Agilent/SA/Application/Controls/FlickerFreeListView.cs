// Stand-in for the host's FlickerFreeListView: a details list view drawn double-buffered.
using System.Windows.Forms;

namespace Agilent.SA.Application.Controls {
    [System.ComponentModel.DesignerCategory("")]
    public class FlickerFreeListView : ListView {
        public FlickerFreeListView() {
            DoubleBuffered = true;
            View = System.Windows.Forms.View.Details;
            FullRowSelect = true;
        }
    }
}
