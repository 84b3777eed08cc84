// Stand-in for the host's graph marker: a labelled point drawn on the display.
namespace Agilent.SA.Graph {
    public class GraphMarker {
        public string Label;
        public double X;
        public double Y;
        public bool Visible = true;
        private MarkerMode _mode;

        /// <summary>How the marker is drawn; a marker set Off is not drawn.</summary>
        public MarkerMode Mode {
            get { return _mode; }
            set { _mode = value; Visible = value != MarkerMode.Off; }
        }
        // The trace the marker sits on, and (for a delta marker) its reference marker's index.
        public GraphTrace TraceData;
        public int RefNumber;
    }
}
