// Stand-in for the host graph's marker drawing settings (CMarkers): how many markers the graph holds,
// whether their annotation shows, and each marker's drawing (visible, trace, colour, shape, text).
// A marker's settings write the graph's own marker, so what is set is what is drawn.
using System.Collections.Generic;
using System.Drawing;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Graph {
    public class MarkerDisplaySettings {
        public class MarkerSettings {
            internal readonly GraphMarker _marker;

            internal MarkerSettings(GraphMarker marker) {
                _marker = marker;
            }

            public bool Visible { get { return _marker.Visible; } set { _marker.Visible = value; } }
            public string Text { get { return _marker.Label; } set { _marker.Label = value; } }
            public int Trace { get; set; }
            public Color Color { get; set; }
            public MkrShapeType Shape { get; set; }
            public bool IsOnDataPoint { get; set; }
        }

        private readonly List<GraphMarker> _markers;
        private readonly List<MarkerSettings> _items = new List<MarkerSettings>();

        public MarkerDisplaySettings(List<GraphMarker> markers) {
            _markers = markers;
        }

        public bool IsAnnotVisible { get; set; }

        public int Count {
            get { return _markers.Count; }
            set {
                while (_markers.Count < value)
                    _markers.Add(new GraphMarker { Visible = false, Label = (_markers.Count + 1).ToString() });
                if (_markers.Count > value)
                    _markers.RemoveRange(value, _markers.Count - value);
            }
        }

        public MarkerSettings this[int index] {
            get {
                while (_items.Count < _markers.Count)
                    _items.Add(new MarkerSettings(_markers[_items.Count]));
                if (!ReferenceEquals(_items[index]._marker, _markers[index]))
                    _items[index] = new MarkerSettings(_markers[index]);
                return _items[index];
            }
        }
    }
}
