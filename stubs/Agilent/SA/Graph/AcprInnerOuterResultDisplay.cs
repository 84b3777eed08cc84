// Stand-in for the host's multi-carrier ACP inner/outer result table: the total carrier power and
// its bandwidth, then a row an offset (outer offsets first, then inner ones) with its frequency,
// integration bandwidth and the lower and upper relative and absolute powers (or densities when
// the measurement type is PSD) and pass/fail, drawn as text.
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class AcprInnerOuterResultDisplay : MetricsDisplayBase {
        public enum OuterInner { Outer, Inner, OUTER = Outer, INNER = Inner }
        /// <summary>The density unit of the table, none when the measurement type is total power.</summary>
        public enum PsdRefType { NoPsd, Hz, MHz, NA = NoPsd, DBM_PER_HZ = Hz, DBM_PER_MHZ = MHz, None = NoPsd, PerHz = Hz, PerMHz = MHz }
        /// <summary>What an offset's relative power refers to.</summary>
        public enum CarrierType { Total, Adjacent, STANDARD, CUSTOM, Carrier = Adjacent }

        /// <summary>One offset's row.</summary>
        public class ScalarResults {
            public OuterInner OuterInner { get; set; }
            public string OffsetName { get; set; }
            public string OffsetFreq { get; set; }
            public string IntegBW { get; set; }
            public CarrierType CarrierType { get; set; }
            public bool FilterOnOff { get; set; }
            public double LowerRelPowerInDBc { get; set; }
            public double LowerAbsPowerInDBm { get; set; }
            public double LowerRelPsdInDB { get; set; }
            public double LowerAbsPsdInDBmPerHz { get; set; }
            public double LowerAbsPsdInDBmPerMHz { get; set; }
            public int[] LowerRefCarrIndex { get; set; }
            public bool LowerAcpPassFail { get; set; }
            public double LowerRefCarrAbsPowerInDBm { get; set; }
            public double LowerRefCarrAbsPsdInDBmPerHz { get; set; }
            public double LowerRefCarrAbsPsdInDBmPerMHz { get; set; }
            public double UpperRelPowerInDBc { get; set; }
            public double UpperAbsPowerInDBm { get; set; }
            public double UpperRelPsdInDB { get; set; }
            public double UpperAbsPsdInDBmPerHz { get; set; }
            public double UpperAbsPsdInDBmPerMHz { get; set; }
            public int[] UpperRefCarrIndex { get; set; }
            public bool UpperAcpPassFail { get; set; }
            public double UpperRefCarrAbsPowerInDBm { get; set; }
            public double UpperRefCarrAbsPsdInDBmPerHz { get; set; }
            public double UpperRefCarrAbsPsdInDBmPerMHz { get; set; }
        }

        private List<ScalarResults> _rows = new List<ScalarResults>();

        public PsdRefType PsdType { get; set; }
        public double TotalCarrierPowerDBm { get; set; } = double.NaN;
        public string TotalCarrierPowerBW { get; set; } = "";

        public void AddScalarResults(List<ScalarResults> rows) {
            _rows = rows ?? new List<ScalarResults>();
            Invalidate();
        }

        /// <summary>The table's lines as drawn.</summary>
        public string[] Lines {
            get {
                var lines = new List<string> { "Total Carrier Power " + F(TotalCarrierPowerDBm) + " dBm/" + TotalCarrierPowerBW };
                bool psd = PsdType != PsdRefType.NoPsd;
                lines.Add("Offset  Freq  Integ BW  Lower " + (psd ? "dB dBm/" + PsdType : "dBc dBm") + "  Upper");
                foreach (ScalarResults r in _rows) {
                    double lowerAbs = PsdType == PsdRefType.Hz ? r.LowerAbsPsdInDBmPerHz : r.LowerAbsPsdInDBmPerMHz;
                    double upperAbs = PsdType == PsdRefType.Hz ? r.UpperAbsPsdInDBmPerHz : r.UpperAbsPsdInDBmPerMHz;
                    lines.Add((r.OuterInner == OuterInner.Inner ? "Inner " : "Outer ") + r.OffsetName + "  " + r.OffsetFreq + "  " + r.IntegBW + "  "
                        + (psd ? F(r.LowerRelPsdInDB) + " " + F(lowerAbs) : F(r.LowerRelPowerInDBc) + " " + F(r.LowerAbsPowerInDBm)) + (r.LowerAcpPassFail ? "" : " F") + "  "
                        + (psd ? F(r.UpperRelPsdInDB) + " " + F(upperAbs) : F(r.UpperRelPowerInDBc) + " " + F(r.UpperAbsPowerInDBm)) + (r.UpperAcpPassFail ? "" : " F"));
                }
                return lines.ToArray();
            }
        }

        private static string F(double v) {
            return double.IsNaN(v) ? "---" : v.ToString("0.00", CultureInfo.InvariantCulture);
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            float y = 4;
            foreach (string line in Lines) {
                e.Graphics.DrawString(line, Font, WhiteBrush, 6, y);
                y += Font.Height + 2;
            }
        }
    }
}
