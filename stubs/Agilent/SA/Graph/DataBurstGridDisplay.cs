// Stand-in for the host's OFDMA data burst table: a grid, one row a burst, whose columns are named
// by their full key (Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.NAME), the burst's colour an
// image cell.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DataBurstGridDisplay : MetricsDisplayBase {
        private const string Prefix = "Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.";
        public DataGridView DataBurstGridView { get; } = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false, ReadOnly = true };

        public DataBurstGridDisplay() {
            DataBurstGridView.Columns.Add(new DataGridViewImageColumn { Name = Prefix + "BurstIDColor", HeaderText = "", Width = 20 });
            foreach (string c in new[] { "BurstID", "BurstType", "ModType", "ChannelOffset", "ChannelInterval", "SymbolOffset", "SymbolInterval", "Boost", "BurstPilotPower", "RceInDB", "EvmInPercent", "BurstPower", "PassFail" })
                DataBurstGridView.Columns.Add(Prefix + c, c);
            Controls.Add(DataBurstGridView);
        }
    }
}
