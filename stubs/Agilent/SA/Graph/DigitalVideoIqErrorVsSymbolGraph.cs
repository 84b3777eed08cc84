// Stand-in for the host's DigitalVideoIqErrorVsSymbolGraph: the error-vs-carrier graph of the digital video measurements
// (an IqErrorVsSymbolGraph), with the MER readout (label, value, unit) and the cell ID readout (label, hex / decimal)
// its views fill and show over the graph, laid out on the title's line from the graph's middle; the grid starts under one its view placed across its top border.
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
                label.TextChanged += (s, e) => Arrange();
                label.VisibleChanged += (s, e) => Arrange();
            }
        }

        private readonly System.Collections.Generic.Dictionary<Label, System.Drawing.Point> _placed = new System.Collections.Generic.Dictionary<Label, System.Drawing.Point>();

        // A readout label that its view leaves where it stands (at the origin) stands on the title's line from a third of the
        // graph, the MER readout first, then the cell ID readout, each after the one before; one the view places stays put.
        private void Arrange() {
            if (Graticule.YMarginTop != _margin) _gridTop = _margin = Graticule.YMarginTop;
            int x = Width / 3, top = _gridTop;
            foreach (Label label in new[] { MerLabel, MerValue, MerUnit, CellIdentifierLabel, CellIDHex, CellIDSlash, CellIDDec }) {
                System.Drawing.Point given;
                if (label.Location != System.Drawing.Point.Empty && !(_placed.TryGetValue(label, out given) && given == label.Location)) {
                    // One its view placed across the grid's top border has the grid start under it.
                    if (label.Visible && label.Top <= _gridTop) top = System.Math.Max(top, label.Bottom + 2);
                    continue;
                }
                if (label == CellIdentifierLabel) x += 12;
                _placed[label] = label.Location = new System.Drawing.Point(x, 0);
                if (label.Visible) x += label.PreferredWidth;
            }
            if (top != _margin) {
                Graticule.YMarginTop = _margin = top;
                Invalidate();
            }
        }

        // The grid's top margin as the graph was given it, and as a readout moved it down.
        private int _gridTop, _margin = -1;

        protected override void OnLayout(LayoutEventArgs e) {
            base.OnLayout(e);
            Arrange();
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
