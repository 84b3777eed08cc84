// Stand-in for the host's channel power result text of the channel power screens: the channel
// power, its density (with its unit) and the integration bandwidth they are taken in, red while a limit fails.
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Agilent.SA.Graph.ChannelPower {
    [System.ComponentModel.DesignerCategory("")]
    public class ChpResultDisplay : Agilent.SA.VSA.ChannelPower.ChpResultDisplay {
        private double _integBw = double.NaN;
        private bool _powerFail, _psdFail, _second;

        /// <summary>The channel power as the view formats it (FormatedString).</summary>
        public TextDisplay ChannelPower { get; } = new TextDisplay("Channel Power", "dBm") { UseExternalFormat = true, FormatedString = "---" };
        /// <summary>The power spectral density as the view formats it (FormatedString).</summary>
        public TextDisplay PowerSpectralDensity { get; } = new TextDisplay("Power Spectral Density", "dBm") { UseExternalFormat = true, FormatedString = "---" };
        public double IntegBw { get { return _integBw; } set { _integBw = value; Invalidate(); } }
        public string IntegBwUnit { get; set; } = "MHz";
        public string PsdUnit { get; set; } = "/MHz";
        public SimpleTextDisplay DirtyMarker { get; } = new SimpleTextDisplay("*") { Visible = false };

        /// <summary>The second segment's results (WLAN 80+80 MHz), drawn under the first while visible.</summary>
        public virtual bool SecondCarrierResultVisible { get { return _second; } set { _second = value; Invalidate(); } }
        public TextDisplay SecondChannelPower { get; } = new TextDisplay("Channel Power", "dBm") { UseExternalFormat = true, FormatedString = "---" };
        public TextDisplay SecondPsd { get; } = new TextDisplay("Power Spectral Density", "dBm") { UseExternalFormat = true, FormatedString = "---" };
        public double SecondIntegBw { get; set; } = double.NaN;
        public string SecondIntegBwUnit { get; set; } = "MHz";
        public string SecondPsdUnit { get; set; } = "/MHz";
        public bool SetPowerFailSeg2 { get; set; }
        public bool SetPsdFailSeg2 { get; set; }

        /// <summary>Whether the channel power fails its limit (drawn red).</summary>
        public bool SetPowerFail { get { return _powerFail; } set { _powerFail = value; Invalidate(); } }
        /// <summary>Whether the density fails its limit (drawn red).</summary>
        public bool SetPSDFail { get { return _psdFail; } set { _psdFail = value; Invalidate(); } }

        /// <summary>Whether the channel power and density lines are drawn: not by the displays built on this one that
        /// show other results (carrier info, shoulder attenuation), which src/ never hands a channel power.</summary>
        protected virtual bool ChannelPowerShown { get { return true; } }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            if (!AnnotationOn || !ChannelPowerShown) return;
            Font font = PenBrushFontFactory.GetFont("Arial", 14, FontStyle.Bold);
            Brush red = PenBrushFontFactory.GetSolidBrush(Color.Red);
            e.Graphics.DrawString("Channel Power  " + ChannelPower.FormatedString + " / " + _integBw.ToString("0.###", CultureInfo.InvariantCulture) + " " + IntegBwUnit, font, _powerFail ? red : WhiteBrush, 10, 10);
            e.Graphics.DrawString("Power Spectral Density  " + PowerSpectralDensity.FormatedString + PsdUnit, font, _psdFail ? red : WhiteBrush, 10, 40);
            if (!_second) return;
            e.Graphics.DrawString("Channel Power  " + SecondChannelPower.FormatedString + " / " + SecondIntegBw.ToString("0.###", CultureInfo.InvariantCulture) + " " + SecondIntegBwUnit, font, SetPowerFailSeg2 ? red : WhiteBrush, 10, 70);
            e.Graphics.DrawString("Power Spectral Density  " + SecondPsd.FormatedString + SecondPsdUnit, font, SetPsdFailSeg2 ? red : WhiteBrush, 10, 100);
        }
    }
}
