// Stand-in for the host's shoulder attenuation result text: the attenuation of each shoulder, the frequency of its maximum and the overall attenuation.
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Agilent.SA.Graph.ChannelPower {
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

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            if (!AnnotationOn) return;
            Font font = PenBrushFontFactory.GetFont("Arial", 12, FontStyle.Bold);
            string f = "0.00";
            e.Graphics.DrawString("Shoulder Atten  " + _overall.ToString(f, CultureInfo.InvariantCulture) + " " + ShoulderUnit, font, WhiteBrush, 10, 10);
            e.Graphics.DrawString("Left  " + _left.ToString(f, CultureInfo.InvariantCulture) + " " + LeftShoulderUnit + "   at " + _leftFreq.ToString("0.###", CultureInfo.InvariantCulture) + " " + LeftMaxShouUnit, font, WhiteBrush, 10, 35);
            e.Graphics.DrawString("Center " + CenterFreq.ToString("0.###", CultureInfo.InvariantCulture) + " " + CenterFreqUnit + "   Span " + Span.ToString("0.###", CultureInfo.InvariantCulture) + " " + SpanUnit
                + "   " + ResBWLabelString + " " + ResBW.ToString("0.###", CultureInfo.InvariantCulture) + " " + ResBWUnit + "   " + VBWLabelString + " " + VBW.ToString("0.###", CultureInfo.InvariantCulture) + " " + VBWUnit
                + "   " + SweepTimeLabelString + " " + SweepTime.ToString("0.###", CultureInfo.InvariantCulture) + " " + SweepTimeUnit, font, WhiteBrush, 10, 85);
            e.Graphics.DrawString("Right " + _right.ToString(f, CultureInfo.InvariantCulture) + " " + RightShoulderUnit + "   at " + _rightFreq.ToString("0.###", CultureInfo.InvariantCulture) + " " + RightMaxShouUnit, font, WhiteBrush, 10, 60);
        }
    }
}
