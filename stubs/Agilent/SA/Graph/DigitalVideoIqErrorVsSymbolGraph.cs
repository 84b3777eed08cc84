// Stand-in for the host's DigitalVideoIqErrorVsSymbolGraph: the error-vs-carrier graph of the digital video measurements
// (an IqErrorVsSymbolGraph), with the MER readout (label, value, unit) and the cell ID readout (label, hex / decimal)
// its views place and fill over the graph.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DigitalVideoIqErrorVsSymbolGraph : IqErrorVsSymbolGraph {
        /// <summary>The normalized reference position mark.</summary>
        public RefPosSymbols RefPosSymbols { get; } = new RefPosSymbols();

        public DigitalVideoIqErrorVsSymbolGraph() {
            foreach (Label label in new[] { MerLabel, MerValue, MerUnit, CellIdentifierLabel, CellIDHex, CellIDSlash, CellIDDec }) {
                label.AutoSize = true;
                label.Visible = false;
                label.ForeColor = System.Drawing.Color.White;
                label.BackColor = System.Drawing.Color.Transparent;
                Controls.Add(label);
            }
        }

        public Label MerLabel { get; } = new Label { Text = "MER" };
        public Label MerValue { get; } = new Label();
        public Label MerUnit { get; } = new Label { Text = "dB" };
        public Label CellIdentifierLabel { get; } = new Label { Text = "Cell ID" };
        public Label CellIDHex { get; } = new Label();
        public Label CellIDSlash { get; } = new Label { Text = "/" };
        public Label CellIDDec { get; } = new Label();
    }
}
