// Stand-in for the host's summary (SAM) summary table: each result with its category and limit setting.
namespace Agilent.SA.Graph.SAM {
    public class SAMSummaryGraph : SAMGraph {
        public SAMSummaryGraph() : base("Category On", "Category", "Measurement On", "Measurement", "Limit", "Pass/Fail On") {
        }
    }
}
