// Stand-in for the host's spurious emission range table, part 3: one row a range (detectors, sweep time, points and IF gain),
// the selected range's row selected.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class SpuriousEmissionRangeSetup3 : MetricsDisplayBase {
        public class RangeSetupRecord3 {
            public string RangeNumber;
            public string Detector1;
            public string Detector2;
            public string SweepTime;
            public string Points;
            public string IfGain;
        }

        public SpuriousEmissionRangeSetup3() {
            SetupTable = SpurTables.Create(this, "Range", "Detector 1", "Detector 2", "Sweep Time", "Points", "IF Gain");
        }

        public DataGridView SetupTable { get; private set; }

        /// <summary>Shows one row a range; selected (from 0) is the range whose row is selected.</summary>
        public void SetSetup3(RangeSetupRecord3[] records, int selected) {
            object[][] rows = new object[records.Length][];
            for (int i = 0; i < records.Length; i++)
                rows[i] = new object[] { records[i].RangeNumber, records[i].Detector1, records[i].Detector2, records[i].SweepTime, records[i].Points, records[i].IfGain };
            SpurTables.Fill(SetupTable, rows, selected);
        }
    }
}
