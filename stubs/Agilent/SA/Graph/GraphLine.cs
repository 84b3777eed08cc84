// Stand-in for the host's vertical line of a graph (a gate start, stop or reference time): a position and whether it is drawn.
namespace Agilent.SA.Graph {
    public class GraphLine : DisplayLine {
        public double Value { get; set; }
    }
}
