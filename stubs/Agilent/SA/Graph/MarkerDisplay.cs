// Stand-in for the host graph's marker display: a graph's markers by index.
namespace Agilent.SA.Graph {
    public class MarkerDisplay {
        private readonly GraphMarkerList _markers;

        public MarkerDisplay(GraphMarkerList markers) {
            _markers = markers;
        }

        public static implicit operator MarkerDisplay(GraphMarkerList markers) { return markers == null ? null : new MarkerDisplay(markers); }

        public int Count { get { return _markers.Count; } }

        public DynamicMarker this[int index] { get { return _markers[index]; } }
    }
}
