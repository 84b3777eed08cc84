// Stand-in for the host's graph marker: a labelled point drawn on the display.
namespace Agilent.SA.Graph {
    public class GraphMarker {
        public string Label;
        public double X;
        public double Y;
        public MarkerMode Mode;
        // The trace the marker sits on, and (for a delta marker) its reference marker's index.
        public GraphTrace TraceData;
        public int RefNumber;
    }
}
