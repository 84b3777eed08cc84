// Stand-in for the host's line of a graph's display (a gate start, stop or reference line): whether it is drawn.
namespace Agilent.SA.Graph {
    public class DisplayLine {
        public bool Visible { get; set; }
    }
}
