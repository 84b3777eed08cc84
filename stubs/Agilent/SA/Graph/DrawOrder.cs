// Stand-in for the host's draw order of a graph: the order in which its traces are drawn.
namespace Agilent.SA.Graph {
    public class DrawOrder {
        public int[] Order { get; set; }
    }
}
