// Stand-in for the host's graph marker: a labelled point drawn on the display.
namespace Agilent.SA.Graph {
    public class GraphMarker {
        public string Label;
        public double X;
        public double Y;
    }
}
