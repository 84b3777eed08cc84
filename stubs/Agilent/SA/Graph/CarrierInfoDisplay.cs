// Stand-in for the host's carrier information display of the multi-carrier channel power and SEM screens: the carrier
// table, and with it the total power, PSD and RF bandwidth and the
// reference powers (left and right carrier) and reference PSDs, each value drawn after its label.
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class CarrierInfoDisplay : Agilent.SA.Graph.ChannelPower.ChpResultDisplay {
        public CarrierInfoTable CarrierInfoTable { get; } = new CarrierInfoTable { Dock = DockStyle.Bottom, Height = 180 };
        public TextDisplay TotalPowerValue { get; } = Value();
        public TextDisplay TotalPsdValue { get; } = Value();
        public TextDisplay RfBwValue { get; } = Value();
        public TextDisplay RefPowLeftValue { get; } = Value();
        public TextDisplay RefPowRightValue { get; } = Value();
        public TextDisplay RefPsdPowLeftValue { get; } = Value();
        public TextDisplay RefPsdPowRightValue { get; } = Value();
        public Label TotalPsdLabel { get; } = new Label { Text = "Total PSD:" };
        public Label RefCarrierPowLabel { get; } = new Label { Text = "Ref Power:" };
        public Label CarrierNumLeftLabel { get; } = new Label { Text = "(Carrier ---: Left)" };
        public Label CarrierNumRightLabel { get; } = new Label { Text = "(Carrier ---: Right)" };
        public Label RefPsdLeftLabel { get; } = new Label { Text = "Ref PSD:" };
        public Label RefPsdRightLabel { get; } = new Label { Text = "Ref PSD:" };

        private readonly Label[] _fixed = { new Label { Text = "Total Power:" }, new Label { Text = "RF BW:" }, new Label { Text = "Ref Power:" } };

        public CarrierInfoDisplay() {
            Controls.Add(CarrierInfoTable);
            // Labels at the left of each value: row 1 the totals, row 2 the reference powers, row 3 the reference PSDs.
            Place(_fixed[0], 0, 0); Place(TotalPsdLabel, 2, 0); Place(_fixed[1], 4, 0);
            Place(_fixed[2], 0, 1); Place(CarrierNumLeftLabel, 2, 1); Place(CarrierNumRightLabel, 4, 1);
            Place(RefPsdLeftLabel, 0, 2); Place(RefPsdRightLabel, 2, 2);
        }

        private static TextDisplay Value() {
            return new TextDisplay("", "") { UseExternalFormat = true, FormatedString = "---" };
        }

        private void Place(Label label, int column, int row) {
            label.ForeColor = Color.White;
            label.BackColor = Color.Black;
            label.AutoSize = true;
            label.Location = new Point(10 + column * 150, 75 + row * 25);
            Controls.Add(label);
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            Font font = PenBrushFontFactory.GetFont("Arial", 10, FontStyle.Regular);
            TextDisplay[,] values = { { TotalPowerValue, TotalPsdValue, RfBwValue }, { RefPowLeftValue, RefPowRightValue, null }, { RefPsdPowLeftValue, RefPsdPowRightValue, null } };
            for (int row = 0; row < 3; row++)
                for (int column = 0; column < 3; column++) {
                    TextDisplay t = values[row, column];
                    if (t == null || !t.Visible) continue;
                    e.Graphics.DrawString(t.FormatedString, font, Brushes.White, 10 + (2 * column + 1) * 150, 75 + row * 25);
                }
        }
    }
}
