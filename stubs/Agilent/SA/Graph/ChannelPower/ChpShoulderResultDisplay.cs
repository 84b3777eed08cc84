// Stand-in for the host's shoulder attenuation result text: the attenuation of each shoulder, the frequency of its maximum and the overall attenuation.
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Agilent.SA.Graph.ChannelPower {
    /// <summary>
    /// Holds the overall, left and right shoulder attenuations and the frequencies of their maxima,
    /// where setting any of them repaints the control, plus the measurement settings, each with its
    /// unit text. The offset frequency and unit properties read and write the same values as the
    /// maximum frequency ones. When annotation is on, OnPaint draws the eight rows of Lines,
    /// formatted in the invariant culture: each name at x 10, each value just past the widest name,
    /// 25 pixels apart, with an extra 15 before the settings rows.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class ChpShoulderResultDisplay : ChpResultDisplay {
        private double _left, _right, _overall, _leftFreq, _rightFreq;

        public string ShoulderUnit { get; set; } = "dB";
        public string LeftShoulderUnit { get; set; } = "dB";
        public string RightShoulderUnit { get; set; } = "dB";
        public string LeftFreqUnit { get; set; } = "Hz";
        public string RightFreqUnit { get; set; } = "Hz";
        public string LeftMaxShouUnit { get; set; } = "Hz";
        public string RightMaxShouUnit { get; set; } = "Hz";
        public double LeftShoulderAtten { get { return _left; } set { _left = value; Invalidate(); } }
        public double RightShoulderAtten { get { return _right; } set { _right = value; Invalidate(); } }
        public double OverallShoulderAtten { get { return _overall; } set { _overall = value; Invalidate(); } }
        public double LeftMaxShouFreq { get { return _leftFreq; } set { _leftFreq = value; Invalidate(); } }
        public double RightMaxShouFreq { get { return _rightFreq; } set { _rightFreq = value; Invalidate(); } }
        // The digital video screens' settings lines and the offsets of the shoulder maxima, in the units beside them.
        public double CenterFreq { get; set; }
        public string CenterFreqUnit { get; set; } = "Hz";
        public double Span { get; set; }
        public string SpanUnit { get; set; } = "Hz";
        public double ResBW { get; set; }
        public string ResBWUnit { get; set; } = "Hz";
        public string ResBWLabelString { get; set; } = "Res BW";
        public double VBW { get; set; }
        public string VBWUnit { get; set; } = "Hz";
        public string VBWLabelString { get; set; } = "VBW";
        public double SweepTime { get; set; }
        public string SweepTimeUnit { get; set; } = "s";
        public string SweepTimeLabelString { get; set; } = "Sweep";
        public double LeftMaxShouOffsetFreq { get { return _leftFreq; } set { LeftMaxShouFreq = value; } }
        public double RightMaxShouOffsetFreq { get { return _rightFreq; } set { RightMaxShouFreq = value; } }
        public string LeftOffsetFreqUnit { get { return LeftMaxShouUnit; } set { LeftMaxShouUnit = value; } }
        public string RightOffsetFreqUnit { get { return RightMaxShouUnit; } set { RightMaxShouUnit = value; } }
        public TextDisplay LeftMaxShouPower { get; } = new TextDisplay("Left Max", "dBm") { UseExternalFormat = true, FormatedString = "---" };
        public TextDisplay RightMaxShouPower { get; } = new TextDisplay("Right Max", "dBm") { UseExternalFormat = true, FormatedString = "---" };

        protected override bool ChannelPowerShown { get { return false; } }

        /// <summary>The lines drawn, each a name and its value: the attenuations, then the settings they were measured with.</summary>
        public string[][] Lines {
            get {
                string f = "0.00", g = "0.###";
                System.Func<double, string, string> v = (x, fmt) => x.ToString(fmt, CultureInfo.InvariantCulture);
                return new[] {
                    new[] { "Shoulder Atten", v(_overall, f) + " " + ShoulderUnit },
                    new[] { "Left", v(_left, f) + " " + LeftShoulderUnit + "   at " + v(_leftFreq, g) + " " + LeftMaxShouUnit },
                    new[] { "Right", v(_right, f) + " " + RightShoulderUnit + "   at " + v(_rightFreq, g) + " " + RightMaxShouUnit },
                    new[] { "Center", v(CenterFreq, g) + " " + CenterFreqUnit },
                    new[] { "Span", v(Span, g) + " " + SpanUnit },
                    new[] { ResBWLabelString, v(ResBW, g) + " " + ResBWUnit },
                    new[] { VBWLabelString, v(VBW, g) + " " + VBWUnit },
                    new[] { SweepTimeLabelString, v(SweepTime, g) + " " + SweepTimeUnit },
                };
            }
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            if (!AnnotationOn) return;
            Font font = PenBrushFontFactory.GetFont("Arial", 12, FontStyle.Bold);
            string[][] lines = Lines;
            float name = 0;
            foreach (string[] line in lines)
                name = System.Math.Max(name, e.Graphics.MeasureString(line[0], font).Width);
            for (int i = 0; i < lines.Length; i++) {
                // A gap between the attenuations and the settings.
                float y = 10 + i * 25 + (i >= 3 ? 15 : 0);
                e.Graphics.DrawString(lines[i][0], font, WhiteBrush, 10, y);
                e.Graphics.DrawString(lines[i][1], font, WhiteBrush, 20 + name, y);
            }
        }
    }
}
