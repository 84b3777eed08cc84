// Stand-in for the host's FlickerFreeListView: a details list view drawn double-buffered.
using System.Windows.Forms;

namespace Agilent.SA.Application.Controls {
    [System.ComponentModel.DesignerCategory("")]
    public class FlickerFreeListView : ListView {
        /// <summary>Redraws one row after its texts or colours changed.</summary>
        public void UpdateItem(int index) {
            if (index >= 0 && index < Items.Count) RedrawItems(index, index, true);
        }

        public FlickerFreeListView() {
            DoubleBuffered = true;
            View = System.Windows.Forms.View.Details;
            FullRowSelect = true;
        }
    }
}
