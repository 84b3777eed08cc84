// Stand-in for the host's spurious emission results table: one row a spur (range, frequency, amplitude,
// limit, its distance to the limit, F when it fails), the selected spur's row selected.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class SpuriousEmissionResultDisplay : MetricsDisplayBase {
        public class ResultRecord {
            public string RangeNumber;
            public string Frequency;
            public string Amplitude;
            public string Limit;
            public string DeltaLimit;
            public string FailFlag;
        }

        public SpuriousEmissionResultDisplay() {
            ResultTable = SpurTables.Create(this, "Spur", "Range", "Frequency", "Amplitude", "Limit", "Delta Limit", "");
        }

        public DataGridView ResultTable { get; private set; }

        /// <summary>Shows one row a spur; selected (from 0) is the spur whose row is selected.</summary>
        public void SetResults(ResultRecord[] records, int selected) {
            object[][] rows = new object[records.Length][];
            for (int i = 0; i < records.Length; i++) {
                ResultRecord r = records[i];
                rows[i] = new object[] { (i + 1).ToString(), r.RangeNumber, r.Frequency, r.Amplitude, r.Limit, r.DeltaLimit, r.FailFlag };
            }
            SpurTables.Fill(ResultTable, rows, selected);
        }
    }
}
