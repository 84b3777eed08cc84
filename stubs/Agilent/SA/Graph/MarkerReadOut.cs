// Stand-in for the host graph's marker readout: the selected marker's two lines (x, then y or band value).
namespace Agilent.SA.Graph {
    public class MarkerReadOut : MarkerResults {
        public MarkerReadOut() {
            FirstLineText = new TextDisplay("", "s") { Visible = true };
            SecondLineText = new TextDisplay("", "dBm") { Visible = true };
            ThirdLineText = new TextDisplay("", "") { Visible = true };
            FourthLineText = new TextDisplay("", "") { Visible = false };
        }

        public bool Visible { get; set; } = true;

        /// <summary>The font size of the readout's result text.</summary>
        public float ResFontSize { get; set; } = 10f;

        // The owner shows and hides the readout itself.
        public bool IsExternalVisibleControl { get; set; }

        public TextDisplay ThirdLineText { get; private set; }

        /// <summary>A second y line (the value on the other trace), drawn below the first two when visible.</summary>
        public TextDisplay FourthLineText { get; private set; }

        /// <summary>Draws the shown lines ending at x (at the right of the graph), when annotation is on; a line formatted outside
        /// is drawn as its caller wrote it.</summary>
        public void UpdateMarkerText(System.Drawing.Graphics g, bool annotationOn, int x, bool expanded) {
            if (g == null || !annotationOn)
                return;
            using (System.Drawing.Font font = new System.Drawing.Font("Arial", expanded ? 14f : 10f)) {
                TextDisplay[] lines = FourthLineText.Visible ? new[] { FirstLineText, SecondLineText, FourthLineText } : new[] { FirstLineText, SecondLineText };
                for (int i = 0; i < lines.Length; i++) {
                    if (!lines[i].Visible) continue;
                    string text = lines[i].UseExternalFormat ? lines[i].FormatedString ?? string.Empty : lines[i].Text;
                    lines[i].X = x - (int)g.MeasureString(text, font).Width;
                    lines[i].Y = 4 + i * font.Height;
                    g.DrawString(text, font, System.Drawing.Brushes.White, lines[i].X, lines[i].Y);
                }
            }
        }

        /// <summary>Draws the shown lines one after another on one line, right-aligned at the right edge (width) of the graph at its top,
        /// with textBrush (the plain readout draws a customer marker and a linear Y the same way, and takes no separate unit brush);
        /// a line formatted outside is drawn as its caller wrote it, name and unit included.</summary>
        public void UpdateMarkerText(System.Drawing.Graphics g, bool annotationOn, int width, bool customerMarker, bool yTypeLog, System.Drawing.Brush textBrush, System.Drawing.Brush unitBrush) {
            if (g == null || !annotationOn)
                return;
            using (System.Drawing.Font font = new System.Drawing.Font("Arial", 10f)) {
                System.Collections.Generic.List<string> texts = new System.Collections.Generic.List<string>();
                foreach (TextDisplay line in new[] { FirstLineText, SecondLineText, FourthLineText })
                    if (line.Visible) texts.Add(line.UseExternalFormat ? line.FormatedString ?? string.Empty : line.Text);
                string text = string.Join("  ", texts);
                g.DrawString(text, font, textBrush, width - 4 - g.MeasureString(text, font).Width, 4);
            }
        }

        /// <summary>The chip the marker stands on, shown beside the readout.</summary>
        public double Chip { get; set; }
    }
}
