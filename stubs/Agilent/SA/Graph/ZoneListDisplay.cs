// Stand-in for the host's OFDMA zone list: a list view of the frame's zones, one row a zone (number,
// type, symbol offset, length, and for downlink zones the STC mode).
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class ZoneListDisplay : MetricsDisplayBase {
        public FlickerFreeListView ZoneListView { get; } = new FlickerFreeListView { View = System.Windows.Forms.View.Details, Dock = DockStyle.Fill, FullRowSelect = true };

        public ZoneListDisplay() : this(true) {
        }

        public ZoneListDisplay(bool downlink) {
            foreach (string c in downlink ? new[] { "Zone", "Type", "Offset", "Length", "STC" } : new[] { "Zone", "Type", "Offset", "Length" })
                ZoneListView.Columns.Add(c, 90);
            Controls.Add(ZoneListView);
        }
    }
}
