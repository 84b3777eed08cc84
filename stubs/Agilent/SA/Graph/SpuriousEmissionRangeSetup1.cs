// Stand-in for the host's spurious emission range table, part 1: one row a range (start and stop frequency, RBW, VBW and filter type),
// the selected range's row selected.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class SpuriousEmissionRangeSetup1 : MetricsDisplayBase {
        public class RangeSetupRecord1 {
            public string RangeNumber;
            public string StartFrequency;
            public string StopFrequency;
            public string ResolutionBW;
            public string VideoBW;
            public string FilterType;
        }

        public SpuriousEmissionRangeSetup1() {
            SetupTable = SpurTables.Create(this, "Range", "Start Freq", "Stop Freq", "Res BW", "Video BW", "Filter Type");
        }

        public DataGridView SetupTable { get; private set; }

        /// <summary>Shows one row a range; selected (from 0) is the range whose row is selected.</summary>
        public void SetSetup1(RangeSetupRecord1[] records, int selected) {
            object[][] rows = new object[records.Length][];
            for (int i = 0; i < records.Length; i++)
                rows[i] = new object[] { records[i].RangeNumber, records[i].StartFrequency, records[i].StopFrequency, records[i].ResolutionBW, records[i].VideoBW, records[i].FilterType };
            SpurTables.Fill(SetupTable, rows, selected);
        }
    }
}
