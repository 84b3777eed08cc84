// Stand-in for the host's summary (SAM) result table: each enabled result with its value and verdict.
namespace Agilent.SA.Graph.SAM {
    public class SAMResultGraph : SAMGraph {
        public SAMResultGraph() : base("Step", "Sequence", "Enable", "Measurement", "Result", "Pass/Fail") {
        }

        public string Column1HeaderString { get; set; }
        public string Column2HeaderString { get; set; }
    }
}
