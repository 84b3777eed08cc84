// Stand-in for the host's OBW boundaries result text: shows the occupied bandwidth and the total power it is given.
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Agilent.SA.Graph.OccupiedBW {
    [System.ComponentModel.DesignerCategory("")]
    public class ObwBoundariesResultDisplay : MetricsDisplayBase {
        private double _occupiedBW;
        private double _totalPower;

        public double OccupiedBW {
            get { return _occupiedBW; }
            set { _occupiedBW = value; Invalidate(); }
        }

        public double TotalPower {
            get { return _totalPower; }
            set { _totalPower = value; Invalidate(); }
        }

        public string OccupiedBWText { get; set; }
        public string TotalPowerText { get; set; }
        public string XdBText { get; set; }
        public string XdBReferencePowerText { get; set; }
        public string PowerRefText { get; set; }
        public string XdBAtFrequencyText { get; set; }
        public string FrequencyAtText { get; set; }
        // One row of boundary results for each call: the lower and upper OBW and x dB edges.
        public System.Collections.Generic.List<string[]> Results { get; } = new System.Collections.Generic.List<string[]>();

        public void AddResults(params string[] row) {
            Results.Clear();
            Results.Add(row);
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            if (!AnnotationOn)
                return;
            Font font = PenBrushFontFactory.GetFont("Arial", 14, FontStyle.Bold);
            e.Graphics.DrawString("Occupied Bandwidth  " + (_occupiedBW / 1e6).ToString("0.0000", CultureInfo.InvariantCulture) + " MHz", font, WhiteBrush, 10, 10);
            e.Graphics.DrawString("Total Power  " + _totalPower.ToString("0.00", CultureInfo.InvariantCulture) + " dBm", font, WhiteBrush, 10, 40);
            int y = 70;
            foreach (string[] row in Results) {
                e.Graphics.DrawString(string.Join("  ", row), font, WhiteBrush, 10, y);
                y += 30;
            }
        }
    }
}
