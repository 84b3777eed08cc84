// Stand-in for the marker collection of the time-domain graphs: markers by index, one not made yet made on first use and drawn by its graph.
using System.Collections.Generic;

namespace Agilent.SA.Graph {
    public class IQWaveformMarkerList {
        private readonly List<GraphMarker> _drawn;
        private readonly List<IQWaveformMarker> _markers = new List<IQWaveformMarker>();

        public IQWaveformMarkerList(List<GraphMarker> drawn) {
            _drawn = drawn;
        }

        public int Count {
            get { return _markers.Count; }
        }

        public IQWaveformMarker this[int index] {
            get {
                while (_markers.Count <= index) {
                    IQWaveformMarker m = new IQWaveformMarker { Label = (_markers.Count + 1).ToString() };
                    _markers.Add(m);
                    _drawn.Add(m);
                }
                return _markers[index];
            }
        }
    }
}
