// Stand-in for the host graph's per-trace symbol segment settings: how many segments of the trace are drawn.
namespace Agilent.SA.Graph {
    public class SymbolSegment {
        public int SegCount { get; set; }
    }
}
