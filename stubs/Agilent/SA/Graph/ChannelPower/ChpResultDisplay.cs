// Stand-in for the host's channel power result text of the channel power screens: the channel
// power, its density and the integration bandwidth they are taken in, red while a limit fails.
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Agilent.SA.Graph.ChannelPower {
    [System.ComponentModel.DesignerCategory("")]
    public class ChpResultDisplay : Agilent.SA.VSA.ChannelPower.ChpResultDisplay {
        private double _integBw = double.NaN;
        private bool _powerFail, _psdFail;

        /// <summary>The channel power as the view formats it (FormatedString).</summary>
        public TextDisplay ChannelPower { get; } = new TextDisplay("Channel Power", "dBm") { UseExternalFormat = true, FormatedString = "---" };
        /// <summary>The power spectral density as the view formats it (FormatedString).</summary>
        public TextDisplay PowerSpectralDensity { get; } = new TextDisplay("Power Spectral Density", "dBm") { UseExternalFormat = true, FormatedString = "---" };
        public double IntegBw { get { return _integBw; } set { _integBw = value; Invalidate(); } }
        public string IntegBwUnit { get; set; } = "MHz";
        public string PsdUnit { get; set; } = "/MHz";
        public SimpleTextDisplay DirtyMarker { get; } = new SimpleTextDisplay("*") { Visible = false };

        /// <summary>Whether the channel power fails its limit (drawn red).</summary>
        public bool SetPowerFail { get { return _powerFail; } set { _powerFail = value; Invalidate(); } }
        /// <summary>Whether the density fails its limit (drawn red).</summary>
        public bool SetPSDFail { get { return _psdFail; } set { _psdFail = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            if (!AnnotationOn) return;
            Font font = PenBrushFontFactory.GetFont("Arial", 14, FontStyle.Bold);
            Brush red = PenBrushFontFactory.GetSolidBrush(Color.Red);
            e.Graphics.DrawString("Channel Power  " + ChannelPower.FormatedString + " / " + _integBw.ToString("0.###", CultureInfo.InvariantCulture) + " " + IntegBwUnit, font, _powerFail ? red : WhiteBrush, 10, 10);
            e.Graphics.DrawString("Power Spectral Density  " + PowerSpectralDensity.FormatedString, font, _psdFail ? red : WhiteBrush, 10, 40);
        }
    }
}
