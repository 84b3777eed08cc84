// Stand-in for the host's carrier information display of the multi-carrier channel power screens:
// the carrier table, and under it the total power, total density and RF bandwidth (the reference
// carrier's labels and values are kept for the screens that show them).
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class CarrierInfoDisplay : Agilent.SA.Graph.ChannelPower.ChpResultDisplay {
        public CarrierInfoDisplay() {
            CarrierInfoTable = new CarrierInfoTable { Dock = DockStyle.Top, Height = 150 };
            Controls.Add(CarrierInfoTable);
        }

        public CarrierInfoTable CarrierInfoTable { get; private set; }
        public TextDisplay TotalPowerValue { get; } = new TextDisplay("Total Power", "dBm") { UseExternalFormat = true, FormatedString = "---" };
        public TextDisplay TotalPsdValue { get; } = new TextDisplay("Total PSD", "dBm") { UseExternalFormat = true, FormatedString = "---" };
        public TextDisplay RfBwValue { get; } = new TextDisplay("RF BW", "Hz") { UseExternalFormat = true, FormatedString = "---" };
        public SimpleTextDisplay RefCarrierPowLabel { get; } = new SimpleTextDisplay("Ref Carrier Power");
        public SimpleTextDisplay CarrierNumLeftLabel { get; } = new SimpleTextDisplay("Left Carrier");
        public SimpleTextDisplay CarrierNumRightLabel { get; } = new SimpleTextDisplay("Right Carrier");
        public TextDisplay RefPowLeftValue { get; } = new TextDisplay("Left Power", "dBm");
        public TextDisplay RefPowRightValue { get; } = new TextDisplay("Right Power", "dBm");
        public SimpleTextDisplay RefPsdLeftLabel { get; } = new SimpleTextDisplay("Left PSD");
        public SimpleTextDisplay RefPsdRightLabel { get; } = new SimpleTextDisplay("Right PSD");
        public TextDisplay RefPsdPowLeftValue { get; } = new TextDisplay("Left PSD", "dBm");
        public TextDisplay RefPsdPowRightValue { get; } = new TextDisplay("Right PSD", "dBm");

        protected override void OnPaint(PaintEventArgs e) {
            if (!AnnotationOn) return;
            Font font = PenBrushFontFactory.GetFont("Arial", 12, FontStyle.Bold);
            int y = CarrierInfoTable.Bottom + 10;
            foreach (TextDisplay t in new[] { TotalPowerValue, TotalPsdValue, RfBwValue }) {
                e.Graphics.DrawString(t.Name + "  " + t.FormatedString, font, WhiteBrush, 10, y);
                y += 25;
            }
        }
    }
}
