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
        public string OccupiedBWText { get; set; }
        public string TotalPowerText { get; set; }
        public string TransmitFreqErrorText { get; set; }
        public string XdBBandWidthText { get; set; }
        public string OBWPctPwrText { get; set; }
        public string XdBText { get; set; }
        public string PowerRefText { get; set; }
        public bool MaxHoldOn { get; set; }
        public bool AverageStateOn { get; set; }
        public bool FlagBluetoothMode { get; set; }
        /// <summary>Whether the total power row is drawn (some radio formats hide it).</summary>
        public bool FlagDrawPowerResult { get; set; } = true;
        public SimpleTextDisplay DirtyMarker { get; } = new SimpleTextDisplay("*") { Visible = false };

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            if (!AnnotationOn) return;
            Font font = PenBrushFontFactory.GetFont("Arial", 14, FontStyle.Bold);
            if (OccupiedBWText != null) {
                // One line under another; the occupied power is the set percentage of the power it is taken of (PowerRefText).
                int y = 10;
                foreach (string line in new[] { "Occupied Bandwidth  " + OccupiedBWText, FlagDrawPowerResult ? "Total Power  " + TotalPowerText : null,
                    "Transmit Freq Error  " + TransmitFreqErrorText, "x dB Bandwidth  " + XdBBandWidthText + "  (" + XdBText + ")",
                    "Occupied Power  " + OBWPctPwrText + " %" + (string.IsNullOrEmpty(PowerRefText) ? "" : " of " + PowerRefText) }) {
                    if (line == null) continue;
                    e.Graphics.DrawString(line, font, WhiteBrush, 10, y);
                    y += 30;
                }
                return;
            }
            e.Graphics.DrawString("Occupied Bandwidth  " + (_occupiedBW / 1e6).ToString("0.0000", CultureInfo.InvariantCulture) + " MHz", font, WhiteBrush, 10, 10);
            if (FlagDrawPowerResult) e.Graphics.DrawString("Total Power  " + _totalPower.ToString("0.00", CultureInfo.InvariantCulture) + " dBm", font, WhiteBrush, 10, 40);
        }
    }
}
