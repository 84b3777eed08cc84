// Stand-in for the host's occupied bandwidth result text: the occupied bandwidth, total power and the other results it is given.
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Agilent.SA.Graph.OccupiedBW {
    [System.ComponentModel.DesignerCategory("")]
    public class ObwResultDisplay : MetricsDisplayBase {
        private double _occupiedBW = double.NaN, _totalPower = double.NaN;

        public double OccupiedBW { get { return _occupiedBW; } set { _occupiedBW = value; Invalidate(); } }
        public double TotalPower { get { return _totalPower; } set { _totalPower = value; Invalidate(); } }
        public SimpleTextDisplay DirtyMarker { get; } = new SimpleTextDisplay("*") { Visible = false };

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            if (!AnnotationOn) return;
            Font font = PenBrushFontFactory.GetFont("Arial", 14, FontStyle.Bold);
            e.Graphics.DrawString("Occupied Bandwidth  " + (_occupiedBW / 1e6).ToString("0.0000", CultureInfo.InvariantCulture) + " MHz", font, WhiteBrush, 10, 10);
            e.Graphics.DrawString("Total Power  " + _totalPower.ToString("0.00", CultureInfo.InvariantCulture) + " dBm", font, WhiteBrush, 10, 40);
        }
    }
}
