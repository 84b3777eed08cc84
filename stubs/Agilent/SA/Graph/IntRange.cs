// Stand-in for the host's pixel range of a graph axis: its first and last pixel.
namespace Agilent.SA.Graph {
    public class IntRange {
        public IntRange(int begin, int end) {
            RangeBegin = begin;
            RangeEnd = end;
        }

        public int RangeBegin { get; set; }
        public int RangeEnd { get; set; }
    }
}
