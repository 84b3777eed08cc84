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

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            if (!AnnotationOn) return;
            Font font = PenBrushFontFactory.GetFont("Arial", 12, FontStyle.Bold);
            string f = "0.00";
            e.Graphics.DrawString("Shoulder Atten  " + _overall.ToString(f, CultureInfo.InvariantCulture) + " " + ShoulderUnit, font, WhiteBrush, 10, 10);
            e.Graphics.DrawString("Left  " + _left.ToString(f, CultureInfo.InvariantCulture) + " " + LeftShoulderUnit + "   at " + _leftFreq.ToString("0.###", CultureInfo.InvariantCulture) + " " + LeftMaxShouUnit, font, WhiteBrush, 10, 35);
            e.Graphics.DrawString("Right " + _right.ToString(f, CultureInfo.InvariantCulture) + " " + RightShoulderUnit + "   at " + _rightFreq.ToString("0.###", CultureInfo.InvariantCulture) + " " + RightMaxShouUnit, font, WhiteBrush, 10, 60);
        }
    }
}
