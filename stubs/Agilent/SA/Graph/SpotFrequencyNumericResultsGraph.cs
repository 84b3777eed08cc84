// Stand-in for the host's spot frequency numeric results: the carrier power, the phase noise and
// its average, the spot offset and the carrier frequency (and, while the carrier is tracked, its
// initial frequency and drift), each a labelled value drawn one a line.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class SpotFrequencyNumericResultsGraph : MetricsDisplayBase {
        public SpotFrequencyNumericResultsGraph() {
            DoubleBuffered = true;
            CarrierPowerValue = Line("Carrier Power", "dBm", Values);
            SsbValue = Line("Phase Noise", "dBc/Hz", Values);
            SsbAvgValue = Line("Phase Noise Avg", "dBc/Hz", Values);
            SpotOffsetValue = Line("Spot Offset", "", Values);
            CarrierFreqValue = Line("Carrier Freq", "", Values);
            CarrierFreqInitialValue = Line("Initial Carrier Freq", "", Tracking);
            DeltaFreqValue = Line("Carrier Drift", "", Tracking);
        }

        private readonly List<TextDisplay> Values = new List<TextDisplay>();
        private readonly List<TextDisplay> Tracking = new List<TextDisplay>();

        private static TextDisplay Line(string name, string unit, List<TextDisplay> list) {
            TextDisplay t = new TextDisplay(name, unit) { UseExternalFormat = string.IsNullOrEmpty(unit), FormatedString = "---", Value = double.NaN };
            list.Add(t);
            return t;
        }

        public TextDisplay CarrierPowerValue { get; }
        public TextDisplay SsbValue { get; }
        public TextDisplay SsbAvgValue { get; }
        public TextDisplay SpotOffsetValue { get; }
        public TextDisplay CarrierFreqValue { get; }
        public TextDisplay CarrierFreqInitialValue { get; }
        public TextDisplay DeltaFreqValue { get; }
        /// <summary>True while the carrier is tracked: its initial frequency and drift are drawn then.</summary>
        public bool CarrierTrackingMode { get; set; }

        /// <summary>The lines as drawn: name and value.</summary>
        public IEnumerable<string> Lines() {
            foreach (TextDisplay t in Values) yield return t.Name + "  " + Text(t);
            if (CarrierTrackingMode)
                foreach (TextDisplay t in Tracking) yield return t.Name + "  " + Text(t);
        }

        private static string Text(TextDisplay t) {
            if (t.UseExternalFormat) return t.FormatedString;
            return double.IsNaN(t.Value) ? "---" : t.Value.ToString("F2") + " " + t.Unit;
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            int y = 4;
            using (Brush name = new SolidBrush(MetricsTextColor))
                foreach (string line in Lines()) {
                    e.Graphics.DrawString(line, Font, name, 8, y);
                    y += Font.Height + 4;
                }
            if (DirtyMarker.Visible)
                using (Brush mark = new SolidBrush(MetricsYellowColor))
                    e.Graphics.DrawString("*", DirtyMarkerFont ?? Font, mark, Width - 30, 4);
        }
    }
}
