// Stand-in for the host's OFDMA zone map display: the zone's cells, symbols across and subchannels
// down, each active burst drawn as its cells in its colour with its outline, the collided cells in
// red, and the axis labels (min and max symbol and subchannel, titles).
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Graph.OfdmaUtilities;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class OfdmaZoneMap : MetricsDisplayBase {
        public Label MinSymbol { get; } = new Label { Text = "0" };
        public Label MaxSymbol { get; } = new Label();
        public Label MinSubch { get; } = new Label { Text = "0" };
        public Label MaxSubch { get; } = new Label();
        public Label SymbolTitle { get; } = new Label { Text = "Symbol" };
        public Label SubchTitle { get; } = new Label { Text = "Subchannel" };
        /// <summary>Whether the bursts are those of a burst analysis (colours by burst) or a single burst.</summary>
        public bool BurstAnalysis { get; set; }

        public OfdmaZoneMap() {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }

        protected virtual OfdmaZone Zone { get { return null; } }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            OfdmaZone zone = Zone;
            if (zone == null) return;
            int symbols = System.Math.Max(1, zone.SymbolLength), subch = System.Math.Max(1, System.Math.Max(zone.NumSubchannels, zone.MaxOccupiedSubch + 1));
            MaxSymbol.Text = (zone.SymbolOffset + symbols - 1).ToString();
            MaxSubch.Text = (subch - 1).ToString();
            // The map starts under the subchannel label, which stands at the top left.
            int top = Font.Height + 4;
            Rectangle r = new Rectangle(40, top, System.Math.Max(1, Width - 50), System.Math.Max(1, Height - top - 30));
            float cw = (float)r.Width / symbols, ch = (float)r.Height / subch;
            using (Pen grid = new Pen(Color.DimGray)) e.Graphics.DrawRectangle(grid, r);
            foreach (OfdmaBurst b in zone.Bursts) {
                if (!b.Active || b.Symbols == null || b.Subchannels == null) continue;
                using (Brush fill = new SolidBrush(OfdmaColorUtilities.GetColor(b.ColorIndex)))
                    for (int i = 0; i < b.Symbols.Length && i < b.Subchannels.Length; i++)
                        e.Graphics.FillRectangle(fill, r.Left + (b.Symbols[i] - zone.SymbolOffset) * cw, r.Top + b.Subchannels[i] * ch, cw, ch);
                using (Pen p = new Pen(MetricsTextColor))
                    e.Graphics.DrawRectangle(p, r.Left + (b.Perimeter.Left - zone.SymbolOffset) * cw, r.Top + b.Perimeter.Top * ch, b.Perimeter.Width * cw, b.Perimeter.Height * ch);
            }
            using (Brush red = new SolidBrush(MetricsRedColor))
                for (int i = 0; i < zone.CollidedSymbols.Length && i < zone.CollidedSubchannels.Length; i++)
                    e.Graphics.FillRectangle(red, r.Left + (zone.CollidedSymbols[i] - zone.SymbolOffset) * cw, r.Top + zone.CollidedSubchannels[i] * ch, cw, ch);
            using (Brush text = new SolidBrush(MetricsTextColor)) {
                e.Graphics.DrawString(SymbolTitle.Text + " " + MinSymbol.Text + ".." + MaxSymbol.Text, Font, text, r.Left, r.Bottom + 4);
                e.Graphics.DrawString(SubchTitle.Text + " " + MinSubch.Text + ".." + MaxSubch.Text, Font, text, 0, 0);
            }
        }
    }
}
