// Stand-in for the host's RF envelope text display: the mean power, peak-to-mean ratio and the highest and lowest
// powers of the capture, or in dBFS mode the ADC full scale with the highest and lowest I/Q powers; drawn as plain text.
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class IQWaveformTextGraph : MetricsDisplayBase {
        public IQWaveformTextGraph() {
            DirtyMarker = new SimpleTextDisplay("*") { Visible = false };
        }

        public double MeanPower { get; set; }
        public double PeakToMean { get; set; }
        public double MaxPower { get; set; }
        public double MinPower { get; set; }
        public bool DbFSMode { get; set; }
        public double dBFSVal { get; set; }
        public double AdcFullScalePos { get; set; }
        public double AdcFullScaleNeg { get; set; }
        public SimpleTextDisplay DirtyMarker { get; private set; }

        /// <summary>The lines shown, in order.</summary>
        public string[] Lines {
            get {
                CultureInfo c = CultureInfo.InvariantCulture;
                if (DbFSMode)
                    return new[] {
                        string.Format(c, "dBFS {0:0.00} dBm", dBFSVal),
                        string.Format(c, "ADC Full Scale +{0:0.00} / {1:0.00} dBm", AdcFullScalePos, AdcFullScaleNeg),
                        string.Format(c, "Max I/Q Power {0:0.00} dBFS", MaxPower),
                        string.Format(c, "Min I/Q Power {0:0.00} dBFS", MinPower),
                    };
                return new[] {
                    string.Format(c, "Mean Power {0:0.00} dBm", MeanPower),
                    string.Format(c, "Peak-to-Mean {0:0.00} dB", PeakToMean),
                    string.Format(c, "Max Pt {0:0.00} dBm", MaxPower),
                    string.Format(c, "Min Pt {0:0.00} dBm", MinPower),
                };
            }
        }

        protected override void OnPaint(PaintEventArgs e) {
            // The base clears the area: the lines are drawn after it.
            base.OnPaint(e);
            using (Brush b = new SolidBrush(Color.White)) {
                string[] lines = Lines;
                for (int i = 0; i < lines.Length; i++)
                    e.Graphics.DrawString(lines[i], Font, b, 8 + (i % 2) * (Width / 2), 8 + (i / 2) * (Font.Height + 6));
                if (DirtyMarker.Visible)
                    e.Graphics.DrawString(DirtyMarker.Name, Font, b, Width - 16, 2);
            }
        }
    }
}
