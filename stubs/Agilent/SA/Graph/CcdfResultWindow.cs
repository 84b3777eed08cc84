// Stand-in for the host's CCDF result window: the average power, the power levels at the set
// probabilities and the peak, written as lines of text ("---" for a value not measured).
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class CcdfResultWindow : MetricsDisplayBase {
        public double AvgPowDbmValue { get; set; } = double.NaN;
        public double AvgPowPercentValue { get; set; } = double.NaN;
        public double TenPerValue { get; set; } = double.NaN;
        public double OnePerValue { get; set; } = double.NaN;
        public double OneTenthPerValue { get; set; } = double.NaN;
        public double OneHundredthPerValue { get; set; } = double.NaN;
        public double OneThousandthPerValue { get; set; } = double.NaN;
        public double OneTenThousandthPerValue { get; set; } = double.NaN;
        public double PeakRelValue { get; set; } = double.NaN;
        public double PeakAbsValue { get; set; } = double.NaN;
        public string TimeSlot { get; set; }
        public string TimeSlotState { get; set; }

        /// <summary>The lines as drawn: name and value.</summary>
        public string[] Lines() {
            return new[] {
                "Average Power  " + F(AvgPowDbmValue, "dBm"), "  " + F(AvgPowPercentValue, "%"),
                "10.0 %  " + F(TenPerValue, "dB"), "1.0 %  " + F(OnePerValue, "dB"),
                "0.1 %  " + F(OneTenthPerValue, "dB"), "0.01 %  " + F(OneHundredthPerValue, "dB"),
                "0.001 %  " + F(OneThousandthPerValue, "dB"), "0.0001 %  " + F(OneTenThousandthPerValue, "dB"),
                "Peak  " + F(PeakRelValue, "dB"), "  " + F(PeakAbsValue, "dBm"),
            };
        }

        private static string F(double v, string unit) {
            return double.IsNaN(v) ? "---" : v.ToString("F2", CultureInfo.InvariantCulture) + " " + unit;
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            int y = 4;
            using (Brush b = new SolidBrush(MetricsTextColor)) {
                if (!string.IsNullOrEmpty(TimeSlot)) {
                    e.Graphics.DrawString(TimeSlot + " " + TimeSlotState, Font, b, 8, y);
                    y += Font.Height + 4;
                }
                foreach (string line in Lines()) {
                    e.Graphics.DrawString(line, Font, b, 8, y);
                    y += Font.Height + 4;
                }
                if (DirtyMarker.Visible)
                    e.Graphics.DrawString("*", Font, b, Width - 30, 4);
            }
        }
    }
}
