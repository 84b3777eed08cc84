// Stand-in for the host's text result windows: named result lines ("Mean Transmit Power: -10.00 dBm"), drawn one under the other.
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class TextLinesDisplay : MetricsDisplayBase {
        private readonly List<KeyValuePair<string, string>> _lines = new List<KeyValuePair<string, string>>();

        /// <summary>The shown lines, "name: value".</summary>
        public IEnumerable<string> Lines {
            get { foreach (var l in _lines) yield return l.Key + ": " + l.Value; }
        }

        protected void SetLine(string name, object value) {
            string text = value is double ? Text(name, (double)value) : System.Convert.ToString(value, CultureInfo.InvariantCulture);
            int i = _lines.FindIndex(l => l.Key == name);
            if (i >= 0) _lines[i] = new KeyValuePair<string, string>(name, text);
            else _lines.Add(new KeyValuePair<string, string>(name, text));
            Invalidate();
        }

        // A result as its name reads: a count (PCL, TSC) whole, a width, time or place in the burst (handed in seconds) in s, ms
        // or us as the time items write it (to six digits), a mean, peak or level power in dBm; others with two decimals.
        private static string Text(string name, double v) {
            if (Regex.IsMatch(name, "^(PCL|Detected TSC)$")) return v.ToString("0", CultureInfo.InvariantCulture);
            if (Regex.IsMatch(name, "Width|Time$|Point|Midamble")) return new TimeDisplay(null) { Value = double.Parse(v.ToString("G6", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) }.Text.Trim();
            return v.ToString("0.00", CultureInfo.InvariantCulture) + (Regex.IsMatch(name, "Power$|Power (On|Down)|^Slot") ? " dBm" : "");
        }

        /// <summary>Drops every line, for a display that writes its lines anew.</summary>
        protected void ClearLines() {
            _lines.Clear();
        }

        protected override void OnPaint(PaintEventArgs e) {
            e.Graphics.Clear(MetricsBackColor);
            float y = 4;
            using (Brush brush = new SolidBrush(MetricsTextColor)) {
                foreach (string line in Lines) {
                    e.Graphics.DrawString(line, Font, brush, 4, y);
                    y += Font.Height + 2;
                }
                if (DirtyMarker.Visible) e.Graphics.DrawString(DirtyMarker.Text, Font, brush, Width - 16, 4);
            }
        }
    }
}
