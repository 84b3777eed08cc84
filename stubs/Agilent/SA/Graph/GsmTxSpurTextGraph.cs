// Stand-in for the host's Tx band spur result table: the shown segment, the carrier's mean power, the
// worst spur's offset and its level against the limit and the carrier with pass or fail, and the
// selected marker's reading, drawn as lines of text.
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class GsmTxSpurTextGraph : MetricsDisplayBase {
        public string Segment { get; set; }
        public string MeanPower { get; set; }
        public string SpurOffsetFreq { get; set; }
        public string SpurFromLimit { get; set; }
        public string SpurFromCarr { get; set; }
        public bool PassFail { get; set; }
        public string MarkerOffsetFreq { get; set; }
        public string MarkerFromLimit { get; set; }
        public string MarkerFromCarr { get; set; }

        /// <summary>The lines as drawn.</summary>
        public string[] Lines() {
            return new[] {
                "Segment: " + Segment, "Mean Power: " + MeanPower,
                "Worst Spur Offset: " + SpurOffsetFreq, "From Limit: " + SpurFromLimit + "  " + (PassFail ? "PASS" : "FAIL"),
                "From Carrier: " + SpurFromCarr,
                "Marker Offset: " + MarkerOffsetFreq, "Marker From Limit: " + MarkerFromLimit, "Marker From Carrier: " + MarkerFromCarr,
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
