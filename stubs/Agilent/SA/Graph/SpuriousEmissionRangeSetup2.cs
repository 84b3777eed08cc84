// Stand-in for the host's spurious emission range table, part 2: one row a range (start and stop limit, peak excursion and threshold, attenuation),
// the selected range's row selected.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class SpuriousEmissionRangeSetup2 : MetricsDisplayBase {
        public class RangeSetupRecord2 {
            public string RangeNumber;
            public string StartLimit;
            public string StopLimit;
            public string PeakExcursion;
            public string PeakThreshold;
            public string Attenuation;
        }

        public SpuriousEmissionRangeSetup2() {
            SetupTable = SpurTables.Create(this, "Range", "Start Limit", "Stop Limit", "Peak Excursion", "Peak Threshold", "Atten");
        }

        public DataGridView SetupTable { get; private set; }

        /// <summary>Shows one row a range; selected (from 0) is the range whose row is selected.</summary>
        public void SetSetup2(RangeSetupRecord2[] records, int selected) {
            object[][] rows = new object[records.Length][];
            for (int i = 0; i < records.Length; i++)
                rows[i] = new object[] { records[i].RangeNumber, records[i].StartLimit, records[i].StopLimit, records[i].PeakExcursion, records[i].PeakThreshold, records[i].Attenuation };
            SpurTables.Fill(SetupTable, rows, selected);
        }
    }
}
