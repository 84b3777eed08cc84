// Stand-in for the host's FlickerFreeListView: a double-buffered details list view.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class FlickerFreeListView : ListView {
        public FlickerFreeListView() {
            DoubleBuffered = true;
            View = System.Windows.Forms.View.Details;
        }
    }
}
