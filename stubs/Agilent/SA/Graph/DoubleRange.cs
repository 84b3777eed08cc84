// Stand-in for the host's value range of a graph axis: its first and last value.
namespace Agilent.SA.Graph {
    public class DoubleRange {
        public DoubleRange(double begin, double end) {
            RangeBegin = begin;
            RangeEnd = end;
        }

        public double RangeBegin { get; set; }
        public double RangeEnd { get; set; }
    }
}
