// Stand-in for the host's OFDMA data burst table: a grid, one row a burst, whose columns are named
// by their full key (Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.NAME) and headed by what they hold,
// the burst's colour an image cell.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DataBurstGridDisplay : MetricsDisplayBase {
        private const string Prefix = "Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.";
        public DataGridView DataBurstGridView { get; } = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false, ReadOnly = true };

        public DataBurstGridDisplay() {
            DataBurstGridView.Columns.Add(new DataGridViewImageColumn { Name = Prefix + "BurstIDColor", HeaderText = "", Width = 20 });
            string[] headings = { "Burst ID", "Burst Type", "Mod Type", "Subch Offset", "Subchannels", "Symbol Offset", "Symbols", "Boost (dB)", "Pilot Power (dBm)", "RCE (dB)", "EVM (%)", "Power (dBm)", "Pass/Fail" };
            int k = 0;
            foreach (string c in new[] { "BurstID", "BurstType", "ModType", "ChannelOffset", "ChannelInterval", "SymbolOffset", "SymbolInterval", "Boost", "BurstPilotPower", "RceInDB", "EvmInPercent", "BurstPower", "PassFail" })
                DataBurstGridView.Columns.Add(Prefix + c, headings[k++]);
            Controls.Add(DataBurstGridView);
        }
    }
}
