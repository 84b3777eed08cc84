// Stand-in for the host's transmit power result table: the mean and output power, the burst widths, the
// threshold (absolute and relative) with the points above it and the method's label, and the power range
// (max and min), drawn as lines of text.
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class TxPowerTextGraph : MetricsDisplayBase {
        public TextDisplay MeanPower { get; } = new TextDisplay("Mean Power: ", "") { UseExternalFormat = true };
        public TextDisplay OutputPwr { get; } = new TextDisplay("Output Power: ", "") { UseExternalFormat = true };
        public TextDisplay AbsAmpThreshold { get; } = new TextDisplay("Threshold: ", "") { UseExternalFormat = true };
        public TextDisplay MaxPower { get; } = new TextDisplay("Max Power: ", "") { UseExternalFormat = true };
        public TextDisplay MinPower { get; } = new TextDisplay("Min Power: ", "") { UseExternalFormat = true };
        /// <summary>The full burst width and the width used (seconds).</summary>
        public double FullBurstWidth { get; set; }
        public double MeasuredWidth { get; set; }
        /// <summary>The threshold relative to the burst's peak (dB).</summary>
        public double RelAmpThreshold { get; set; }
        public int ThreshPts { get; set; }
        public string AboveThresholdLvlText { get; set; } = string.Empty;

        /// <summary>The lines as drawn.</summary>
        public string[] Lines() {
            CultureInfo c = CultureInfo.InvariantCulture;
            return new[] {
                MeanPower.Text, OutputPwr.Text,
                "Full Burst Width: " + (FullBurstWidth * 1e6).ToString("F2", c) + " us",
                "Measured Width: " + (MeasuredWidth * 1e6).ToString("F2", c) + " us",
                AbsAmpThreshold.Text + "  (" + RelAmpThreshold.ToString("F2", c) + " dB) " + AboveThresholdLvlText,
                "Points above: " + ThreshPts.ToString(c),
                MaxPower.Text, MinPower.Text,
            };
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            int y = 4;
            using (Brush b = new SolidBrush(MetricsTextColor)) {
                foreach (string line in Lines()) {
                    e.Graphics.DrawString(line, Font, b, 8, y);
                    y += Font.Height + 2;
                }
            }
        }
    }
}
