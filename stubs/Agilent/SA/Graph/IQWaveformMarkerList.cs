// Stand-in for the marker collection of the time-domain graphs: markers by index, one not made yet made on first use and drawn by its graph.
using System.Collections.Generic;

namespace Agilent.SA.Graph {
    public class IQWaveformMarkerList {
        private readonly List<GraphMarker> _drawn;
        private readonly List<GraphMarker> _markers = new List<GraphMarker>();

        public IQWaveformMarkerList(List<GraphMarker> drawn) {
            _drawn = drawn;
        }

        public int Count {
            get { return _markers.Count; }
        }

        public GraphMarker this[int index] {
            get {
                while (_markers.Count <= index) {
                    GraphMarker m = new BasicMarker { Label = (_markers.Count + 1).ToString(), Mode = MarkerMode.Off };
                    _markers.Add(m);
                    _drawn.Add(m);
                }
                return _markers[index];
            }
        }
    }
}
