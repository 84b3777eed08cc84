// Stand-in for the host's Tx band spur result table: the shown segment, the carrier's mean power, the
// worst spur's offset and its level against the limit and the carrier with pass or fail, and the
// selected marker's reading, drawn as lines of text, again whenever one of them is set.
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class GsmTxSpurTextGraph : MetricsDisplayBase {
        private string _segment;
        public string Segment { get { return _segment; } set { _segment = value; Invalidate(); } }
        private string _meanPower;
        public string MeanPower { get { return _meanPower; } set { _meanPower = value; Invalidate(); } }
        private string _spurOffsetFreq;
        public string SpurOffsetFreq { get { return _spurOffsetFreq; } set { _spurOffsetFreq = value; Invalidate(); } }
        private string _spurFromLimit;
        public string SpurFromLimit { get { return _spurFromLimit; } set { _spurFromLimit = value; Invalidate(); } }
        private string _spurFromCarr;
        public string SpurFromCarr { get { return _spurFromCarr; } set { _spurFromCarr = value; Invalidate(); } }
        private bool _passFail;
        public bool PassFail { get { return _passFail; } set { _passFail = value; Invalidate(); } }
        private string _markerOffsetFreq;
        public string MarkerOffsetFreq { get { return _markerOffsetFreq; } set { _markerOffsetFreq = value; Invalidate(); } }
        private string _markerFromLimit;
        public string MarkerFromLimit { get { return _markerFromLimit; } set { _markerFromLimit = value; Invalidate(); } }
        private string _markerFromCarr;
        public string MarkerFromCarr { get { return _markerFromCarr; } set { _markerFromCarr = value; Invalidate(); } }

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
