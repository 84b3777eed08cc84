// Stand-in for the host's OBW boundaries result text: the occupied bandwidth, total power and x dB reference it is
// given, each beside its name, over a table of the lower and upper OBW and x dB edges (frequency, absolute and
// relative power), all in a font small enough to stay inside the pane.
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Agilent.SA.Graph.OccupiedBW {
    [System.ComponentModel.DesignerCategory("")]
    public class ObwBoundariesResultDisplay : MetricsDisplayBase {
        private double _occupiedBW;
        private double _totalPower;

        public double OccupiedBW {
            get { return _occupiedBW; }
            set { _occupiedBW = value; Invalidate(); }
        }

        public double TotalPower {
            get { return _totalPower; }
            set { _totalPower = value; Invalidate(); }
        }

        public string OccupiedBWText { get; set; }
        public string TotalPowerText { get; set; }
        public string XdBText { get; set; }
        public string XdBReferencePowerText { get; set; }
        public string PowerRefText { get; set; }
        public string XdBAtFrequencyText { get; set; }
        public string FrequencyAtText { get; set; }
        // One row of boundary results for each call: the lower and upper OBW and x dB edges.
        public System.Collections.Generic.List<string[]> Results { get; } = new System.Collections.Generic.List<string[]>();

        public void AddResults(params string[] row) {
            Results.Clear();
            Results.Add(row);
        }

        /// <summary>The lines drawn: name and value of each result, then the edges' table a row a quantity (name, lower, upper).</summary>
        public string[][] Lines {
            get {
                var lines = new System.Collections.Generic.List<string[]> {
                    new[] { "Occupied Bandwidth", OccupiedBWText ?? (_occupiedBW / 1e6).ToString("0.0000", CultureInfo.InvariantCulture) + " MHz" },
                    new[] { "Total Power", TotalPowerText ?? _totalPower.ToString("0.00", CultureInfo.InvariantCulture) + " dBm" },
                };
                if (XdBText != null) {
                    lines.Add(new[] { "x dB", XdBText });
                    lines.Add(new[] { "x dB Ref Power", XdBReferencePowerText + "  " + FrequencyAtText + " " + XdBAtFrequencyText });
                }
                if (Results.Count == 0 || Results[0].Length < 11)
                    return lines.ToArray();
                // The row src/ adds: lower OBW freq, abs, rel power, lower x dB freq, abs power, the same for upper, then the frequency type.
                string[] r = Results[0];
                lines.Add(new[] { "", "Lower", "Upper" });
                lines.Add(new[] { "OBW " + r[10], r[0], r[5] });
                lines.Add(new[] { "OBW Abs Power", r[1], r[6] });
                lines.Add(new[] { "OBW Rel Power" + (string.IsNullOrEmpty(PowerRefText) ? "" : " (" + PowerRefText + ")"), r[2], r[7] });
                lines.Add(new[] { "x dB " + r[10], r[3], r[8] });
                lines.Add(new[] { "x dB Abs Power", r[4], r[9] });
                return lines.ToArray();
            }
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            if (!AnnotationOn)
                return;
            string[][] lines = Lines;
            // The largest size (at most 12 pt) at which the name column and the value columns fit the width.
            Font font = null;
            float name = 0, value = 0;
            for (float size = 12; size >= 6; size -= 0.5f) {
                font = PenBrushFontFactory.GetFont("Arial", size, FontStyle.Bold);
                name = value = 0;
                foreach (string[] line in lines) {
                    name = System.Math.Max(name, e.Graphics.MeasureString(line[0], font).Width);
                    for (int i = 1; i < line.Length; i++)
                        value = System.Math.Max(value, e.Graphics.MeasureString(line[i], font).Width * (line.Length == 2 ? 0.5f : 1));
                }
                if (10 + name + 2 * (value + 10) <= Width && (lines.Length + 1.5f) * font.Height * 1.3f <= Height)
                    break;
            }
            float y = 10;
            foreach (string[] line in lines) {
                if (line.Length == 3 && line[0] == "")
                    y += font.Height * 0.5f;
                e.Graphics.DrawString(line[0], font, WhiteBrush, 10, y);
                for (int i = 1; i < line.Length; i++)
                    e.Graphics.DrawString(line[i], font, WhiteBrush, 20 + name + (i - 1) * (value + 10), y);
                y += font.Height * 1.3f;
            }
        }
    }
}
