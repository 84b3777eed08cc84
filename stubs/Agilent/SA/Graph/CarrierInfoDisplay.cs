// Stand-in for the host's carrier information display of the multi-carrier channel power, ACP and SEM screens: the
// carrier table, and above it the total power, PSD and RF bandwidth and the reference powers (left and right carrier)
// and reference PSDs that are shown, a line each, each value after its name, in a font that keeps them in the pane.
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

        private readonly Label _totalPowerLabel = new Label { Text = "Total Power:" }, _rfBwLabel = new Label { Text = "RF BW:" };

        public CarrierInfoDisplay() {
            Controls.Add(CarrierInfoTable);
        }

        private static TextDisplay Value() {
            return new TextDisplay("", "") { UseExternalFormat = true, FormatedString = "---" };
        }

        /// <summary>The lines drawn above the table, each a name and its value, a line a shown value: the totals, then the
        /// reference carriers' powers (after the carrier they are taken of) and PSDs.</summary>
        public string[][] Lines {
            get {
                var lines = new System.Collections.Generic.List<string[]>();
                System.Action<Label, Label, TextDisplay> add = (name, carrier, value) => {
                    if (!value.Visible || (name != null && !name.Visible)) return;
                    string of = carrier != null && carrier.Visible ? carrier.Text + "  " : "";
                    lines.Add(new[] { name == null ? "" : name.Text, of + value.FormatedString });
                };
                add(_totalPowerLabel, null, TotalPowerValue);
                add(TotalPsdLabel, null, TotalPsdValue);
                add(_rfBwLabel, null, RfBwValue);
                add(RefCarrierPowLabel, CarrierNumLeftLabel, RefPowLeftValue);
                add(RefCarrierPowLabel.Visible ? null : RefCarrierPowLabel, CarrierNumRightLabel, RefPowRightValue);
                add(RefPsdLeftLabel, null, RefPsdPowLeftValue);
                add(RefPsdRightLabel, null, RefPsdPowRightValue);
                return lines.ToArray();
            }
        }

        protected override bool ChannelPowerShown { get { return false; } }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            string[][] lines = Lines;
            // The largest size (at most 11 pt) at which each line fits the width; the table takes the height below them.
            Font font = null;
            float name = 0;
            for (float size = 11; size >= 6; size -= 0.5f) {
                font = PenBrushFontFactory.GetFont("Arial", size, FontStyle.Regular);
                name = 0;
                float value = 0;
                foreach (string[] line in lines) {
                    name = System.Math.Max(name, e.Graphics.MeasureString(line[0], font).Width);
                    value = System.Math.Max(value, e.Graphics.MeasureString(line[1], font).Width);
                }
                if (30 + name + value <= Width)
                    break;
            }
            int table = System.Math.Max(Height / 3, Height - (int)(15 + lines.Length * font.Height * 1.4f));
            if (CarrierInfoTable.Height != table)
                CarrierInfoTable.Height = table;
            for (int i = 0; i < lines.Length; i++) {
                e.Graphics.DrawString(lines[i][0], font, Brushes.White, 10, 10 + i * font.Height * 1.4f);
                e.Graphics.DrawString(lines[i][1], font, Brushes.White, 20 + name, 10 + i * font.Height * 1.4f);
            }
        }
    }
}
