// Stand-in for the host's channel power result text of the channel power screens: the channel
// power, its density and the integration bandwidth they are taken in, red while a limit fails.
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Agilent.SA.Graph.ChannelPower {
    [System.ComponentModel.DesignerCategory("")]
    public class ChpResultDisplay : Agilent.SA.VSA.ChannelPower.ChpResultDisplay {
        private double _power = double.NaN, _psd = double.NaN, _integBw = double.NaN;
        private bool _powerFail, _psdFail;

        public double ChannelPower { get { return _power; } set { _power = value; Invalidate(); } }
        public double PowerSpectralDensity { get { return _psd; } set { _psd = value; Invalidate(); } }
        public double IntegBw { get { return _integBw; } set { _integBw = value; Invalidate(); } }
        public string IntegBwUnit { get; set; } = "MHz";
        public string PsdUnit { get; set; } = "/MHz";
        public SimpleTextDisplay DirtyMarker { get; } = new SimpleTextDisplay("*") { Visible = false };

        public void SetPowerFail(bool fail) { _powerFail = fail; Invalidate(); }
        public void SetPSDFail(bool fail) { _psdFail = fail; Invalidate(); }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            if (!AnnotationOn) return;
            Font font = PenBrushFontFactory.GetFont("Arial", 14, FontStyle.Bold);
            Brush red = PenBrushFontFactory.GetSolidBrush(Color.Red);
            e.Graphics.DrawString("Channel Power  " + _power.ToString("0.00", CultureInfo.InvariantCulture) + " dBm / " + _integBw.ToString("0.###", CultureInfo.InvariantCulture) + " " + IntegBwUnit, font, _powerFail ? red : WhiteBrush, 10, 10);
            e.Graphics.DrawString("Power Spectral Density  " + _psd.ToString("0.00", CultureInfo.InvariantCulture) + " dBm" + PsdUnit, font, _psdFail ? red : WhiteBrush, 10, 40);
        }
    }
}
