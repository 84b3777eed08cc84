// Stand-in for the host graph's data settings of one trace: the traces (0-based, -1 for none) that stand as its alternate upper and lower limits.
namespace Agilent.SA.Graph {
    public class TraceDataSettings {
        public int AltLimitTraceUpper { get; set; } = -1;
        public int AltLimitTraceLower { get; set; } = -1;
        /// <summary>How many points of the trace the graph draws.</summary>
        public int SegCount { get; set; }
        /// <summary>The trace's values as last given to the graph.</summary>
        public double[] DataAsSet { get; set; }
    }
}
