// Stand-in for the host's SEM result metrics: the carrier's reference powers as text lines, and the offset
// table (one row an offset, A to E: start, stop, integration BW, lower and upper results with their margins; a failed
// margin is marked).
using System.Globalization;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class SemResultDisplay : TextLinesDisplay {
        public SemResultDisplay(int numOfOffsets) {
            Column4_MarginResult = new bool[numOfOffsets];
            Column6_MarginResult = new bool[numOfOffsets];
            SemOffsetPowerWindow.View = System.Windows.Forms.View.Details;
            foreach (string h in new[] { "Offset", "Start", "Stop", "Integ BW", "Lower", "Margin", "Lower Freq", "Upper", "Margin", "Upper Freq" })
                SemOffsetPowerWindow.Columns.Add(h, 80);
            SemOffsetPowerWindow.Dock = DockStyle.Bottom;
            Controls.Add(SemOffsetPowerWindow);
        }

        public Agilent.SA.Application.Controls.FlickerFreeListView SemOffsetPowerWindow { get; } = new Agilent.SA.Application.Controls.FlickerFreeListView();

        public double CarrierIntegBW { get; set; }
        public double CarrierIntegBWSecond { get; set; }
        public bool CarrierIntegBWVisible { get; set; } = true;
        public bool CarrierPsdRefVisible { get; set; }
        public bool CarrierPeakRefVisible { get; set; }
        public bool CarrierPsdRefSecondVisible { get; set; }
        public bool CarrierPeakRefSecondVisible { get; set; }
        public bool CarrierPowSecondVisible { get; set; }
        public bool CarrierLableVisible { get; set; }
        public string LeftCarrierLabel { get; set; }
        public string RightCarrierLabel { get; set; }
        public bool LeftCarrierVisible { get; set; }
        public bool RightCarrierVisible { get; set; }

        public Label CarrierTPRefPowerAnnot { get; } = new Label { Text = "Total Power Ref" };
        public Label CarrierPSDRefPowerAnnot { get; } = new Label { Text = "PSD Ref" };
        public Label CarrierPeakRefPowerAnnot { get; } = new Label { Text = "Spectrum Peak Ref" };
        public TextDisplay CarrierTPRefPower { get; } = new TextDisplay("Total Power Ref", "dBm") { UseExternalFormat = true };
        public TextDisplay CarrierPsdRefPower { get; } = new TextDisplay("PSD Ref", "dBm/Hz") { UseExternalFormat = true };
        public TextDisplay CarrierPeakRefPower { get; } = new TextDisplay("Peak Ref", "dBm") { UseExternalFormat = true };
        public TextDisplay CarrierTPRefPowerSecond { get; } = new TextDisplay("Total Power Ref", "dBm") { UseExternalFormat = true };
        public TextDisplay CarrierPsdRefPowerSecond { get; } = new TextDisplay("PSD Ref", "dBm/Hz") { UseExternalFormat = true };
        public TextDisplay CarrierPeakRefPowerSecond { get; } = new TextDisplay("Peak Ref", "dBm") { UseExternalFormat = true };

        /// <summary>Whether each offset's lower (column 4) and upper (column 6) margin passes.</summary>
        public bool[] Column4_MarginResult { get; private set; }
        public bool[] Column6_MarginResult { get; private set; }

        /// <summary>Shows the carrier lines (a reference power written with a trailing "/" is followed by the carrier's
        /// integration BW, in MHz; a line whose label is blank is not shown) and one table row an offset, named A, B, ...;
        /// rows 1 to 4 carry the value columns' headers (the lower and upper sides' units).</summary>
        public void AddOffsetPower(SemOffsetTableMember[] rows) {
            ClearLines();
            string bw = CarrierIntegBW.ToString("0.###", CultureInfo.InvariantCulture) + " MHz";
            string tp = CarrierTPRefPower.FormatedString ?? "";
            if (CarrierTPRefPowerAnnot.Text.Length > 0) SetLine(CarrierTPRefPowerAnnot.Text, tp.EndsWith("/") ? tp + " " + bw : tp);
            if (CarrierPsdRefVisible && CarrierPSDRefPowerAnnot.Text.Length > 0) SetLine(CarrierPSDRefPowerAnnot.Text, CarrierPsdRefPower.FormatedString);
            if (CarrierPeakRefVisible && CarrierPeakRefPowerAnnot.Text.Length > 0) SetLine(CarrierPeakRefPowerAnnot.Text, CarrierPeakRefPower.FormatedString);
            if (CarrierIntegBWVisible) SetLine("Carrier Integ BW", bw);
            if (rows != null && rows.Length >= 5 && !string.IsNullOrEmpty(rows[1].ColumnHeader)) {
                string[] heads = { "Lower " + rows[1].ColumnHeader, "Margin", "Lower " + rows[2].ColumnHeader, "Upper " + rows[3].ColumnHeader, "Margin", "Upper " + rows[4].ColumnHeader };
                for (int c = 0; c < heads.Length; c++) {
                    // A column wide enough for its whole heading.
                    ColumnHeader column = SemOffsetPowerWindow.Columns[4 + c];
                    column.Text = heads[c];
                    column.Width = System.Math.Max(80, TextRenderer.MeasureText(heads[c], SemOffsetPowerWindow.Font).Width + 12);
                }
            }
            SemOffsetPowerWindow.Items.Clear();
            for (int i = 0; rows != null && i < rows.Length; i++) {
                SemOffsetTableMember r = rows[i];
                if (r.StartFreq == null) continue;
                ListViewItem item = new ListViewItem(((char)('A' + i)).ToString());
                bool lowerFail = i < Column4_MarginResult.Length && !Column4_MarginResult[i];
                bool upperFail = i < Column6_MarginResult.Length && !Column6_MarginResult[i];
                foreach (string s in new[] { r.StartFreq, r.StopFreq, r.IntegBW, r.Column4, r.Column4_Margin + (lowerFail ? " F" : ""), r.Column5, r.Column6, r.Column6_Margin + (upperFail ? " F" : ""), r.Column7 })
                    item.SubItems.Add(s ?? "");
                SemOffsetPowerWindow.Items.Add(item);
            }
            Invalidate();
        }
    }
}
