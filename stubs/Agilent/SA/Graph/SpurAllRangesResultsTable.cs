// Stand-in for the host's spurious emission table of all ranges' spurs: a grid the screen fills row by row.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class SpurAllRangesResultsTable : MetricsDisplayBase {
        public SpurAllRangesResultsTable() {
            DataGrid = SpurTables.Create(this, "Spur", "Range", "Start", "Stop", "RBW", "Frequency", "Amplitude", "", "Limit");
        }

        public DataGridView DataGrid { get; private set; }
    }
}
