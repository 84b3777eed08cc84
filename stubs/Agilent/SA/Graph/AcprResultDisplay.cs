// Stand-in for the host's ACP result table: the total carrier power and its density reference, a
// row a carrier (the selected one marked), a row an offset pair (lower and upper powers), the
// method title and the offsets' pass/fail flags, drawn as text.
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class AcprResultDisplay : MetricsDisplayBase {
        public enum PsdUnitType { PerHz, PerMHz, DbmOverHz, DbOverHz, DBm, DBmPerHz, Hz, MHz, WPerHz, WPerMHz }

        private CarrierPowerValue[] _carriers = new CarrierPowerValue[0];
        private OffsetPowerValue[] _offsets = new OffsetPowerValue[0];
        private int _selectedCarrier;

        public TextDisplay CarrierPower { get; } = new TextDisplay("Total Carrier Power", "dBm") { UseExternalFormat = true, FormatedString = "---" };
        public double CarrierPowerHz { get; set; }
        public string CarrierPowerHzUnit { get; set; } = "";
        public string PsdRefValue { get; set; } = "";
        public bool PsdRefVisible { get; set; }
        public PsdUnitType PsdUnit { get; set; } = PsdUnitType.PerMHz;
        public string MeasType { get; set; } = "";
        public string OffsetFrequencyLabel { get; set; } = "Offset Freq";
        public bool SpecialResultMetricOn { get; set; }
        public bool FirstAcpPassFail { get; set; } = true;
        public bool FirstAcpPassFailVisible { get; set; }
        public bool SecondAcpPassFail { get; set; } = true;
        public bool SecondAcpPassFailVisible { get; set; }
        /// <summary>The area of the carrier rows.</summary>
        public Control CarrierPowerTable { get; } = new Control();

        /// <summary>The carrier rows; selected (from 1) is the carrier the total refers to.</summary>
        public void AddCarrierPower(CarrierPowerValue[] values, int selected) {
            _carriers = values ?? new CarrierPowerValue[0];
            _selectedCarrier = selected;
            Invalidate();
        }

        public void AddOffsetPower(OffsetPowerValue[] values) {
            _offsets = values ?? new OffsetPowerValue[0];
            Invalidate();
        }

        /// <summary>The offset rows of the digital video screens (absolute and relative power columns).</summary>
        public void AddOffsetPowerSpecial(OffsetPowerValue[] values) { AddOffsetPower(values); }

        /// <summary>The offset rows of the DTMB screen: relative and absolute power only.</summary>
        public void AddOffsetPowerSpecial(DTMBOffsetPowerValue[] values) {
            AddOffsetPower(System.Array.ConvertAll(values ?? new DTMBOffsetPowerValue[0], v => v == null ? new OffsetPowerValue() : new OffsetPowerValue { LowerDBc = v.RelPowerDBc, LowerDBm = v.AbsPowerDBm, Filter = v.Filter }));
        }

        /// <summary>The table's lines as drawn.</summary>
        public string[] Lines {
            get {
                var lines = new System.Collections.Generic.List<string>();
                lines.Add(MeasType);
                lines.Add("Total Carrier Power " + CarrierPower.FormatedString + " " + CarrierPowerHz.ToString("0.###", CultureInfo.InvariantCulture) + " " + CarrierPowerHzUnit);
                if (PsdRefVisible) lines.Add("PSD Ref " + PsdRefValue);
                for (int i = 0; i < _carriers.Length; i++)
                    if (_carriers[i] != null) lines.Add((i + 1 == _selectedCarrier ? "*" : " ") + "Carrier " + (i + 1) + "  " + _carriers[i].CarrierPower + " " + _carriers[i].IntegBW + " " + _carriers[i].Filter);
                lines.Add(OffsetFrequencyLabel + "  Integ BW  Lower dBc dBm  Upper dBc dBm");
                foreach (OffsetPowerValue o in _offsets)
                    if (o != null) lines.Add(o.OffsetFreq + "  " + o.IntegBW + "  " + o.LowerDBc + " " + o.LowerDBm + "  " + o.UpperDBc + " " + o.UpperDBm);
                return lines.ToArray();
            }
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            float y = 4;
            foreach (string line in Lines) {
                e.Graphics.DrawString(line, Font, WhiteBrush, 6, y);
                y += Font.Height + 2;
            }
            if (FirstAcpPassFailVisible)
                e.Graphics.DrawString(FirstAcpPassFail ? "PASS" : "FAIL", Font, FirstAcpPassFail ? WhiteBrush : RedBrush, Width - 60, 4);
        }
    }
}
