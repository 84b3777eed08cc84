// Stand-in for the host graph's marker as its marker list hands it out: the graph marker's kind, reference, place and trace.
namespace Agilent.SA.Graph {
    public class DynamicMarker {
        private readonly GraphMarker _marker;

        public DynamicMarker(GraphMarker marker) {
            _marker = marker;
        }

        public static implicit operator DynamicMarker(GraphMarker marker) { return marker == null ? null : new DynamicMarker(marker); }

        public MarkerMode Mode { get { return _marker.Mode; } set { _marker.Mode = value; } }
        /// <summary>The marker (from 1) a delta marker is taken from.</summary>
        public int RefNumber { get { return _marker.RefNumber; } set { _marker.RefNumber = value; } }
        public int XIndex { get { return _marker.XIndex; } set { _marker.XIndex = value; } }
        public double Y { get { return _marker.Y; } set { _marker.Y = value; } }
        public GraphTrace TraceData { get { return _marker.TraceData; } set { _marker.TraceData = value; } }
    }
}
