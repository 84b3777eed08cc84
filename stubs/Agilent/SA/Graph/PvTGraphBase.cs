// Stand-in for the host's 1xEV-DO power vs time graphs' common part: the envelope graph with the
// settings those graphs take (IF bandwidth and sample annotation, trace count and drawing order,
// y reference lines), kept and drawn plainly.
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTGraphBase : IQWaveformOrgGraph {
        public PvTGraphBase() {
            NumTraces = 6;
            _markers = new PvTMarkerList(base.Markers);
        }

        public new double GridXMaxDecades { get; set; }
        public new int NumOfSamplesText { get; set; }
        public double IFBW { get; set; }
        public bool IsKeyTranslateEnable { get; set; }
        public double YRefLevelTop { get; set; }
        public double YRefLevelBottom { get; set; }
        public double TimePerSampleText { get; set; }
        public bool DirtyFlag { get; set; }

        /// <summary>The number of traces (the same as NumTraces).</summary>
        public int NumOfTraces {
            get { return NumTraces; }
            set { NumTraces = value; }
        }

        /// <summary>The drawing settings: the order the traces are drawn in.</summary>
        public DrawSettings CDraw { get; } = new DrawSettings();

        public void RefreshDisplay(RefreshType type) {
            Refresh(type);
        }

        /// <summary>The markers as these graphs set them: their mode is the instrument's marker mode.</summary>
        public new PvTMarkerList Markers { get { return _markers; } }

        private PvTMarkerList _markers;

        public class PvTMarkerList {
            private readonly GraphMarkerList _markers;

            public PvTMarkerList(GraphMarkerList markers) { _markers = markers; }

            public PvTMarker this[int index] { get { return new PvTMarker(_markers[index]); } }
        }

        /// <summary>A marker of the graph: an Off (or NONE) mode hides it.</summary>
        public class PvTMarker {
            private readonly GraphMarker _marker;

            public PvTMarker(GraphMarker marker) { _marker = marker; }

            public double X { get { return _marker.X; } set { _marker.X = value; } }
            public double Y { get { return _marker.Y; } set { _marker.Y = value; } }
            public int RefNumber { get { return _marker.RefNumber; } set { _marker.RefNumber = value; } }
            public GraphTrace TraceData { get { return _marker.TraceData; } set { _marker.TraceData = value; } }

            public Agilent.SA.InstInterfaces.MarkerMode Mode {
                get {
                    Agilent.SA.InstInterfaces.MarkerMode mode;
                    return System.Enum.TryParse(_marker.Mode.ToString(), out mode) ? mode : default(Agilent.SA.InstInterfaces.MarkerMode);
                }
                set {
                    string name = value.ToString();
                    _marker.Visible = !name.Equals("Off", System.StringComparison.OrdinalIgnoreCase) && name != "NONE";
                    Agilent.SA.UILib.MarkerMode mode;
                    if (System.Enum.TryParse(name, out mode))
                        _marker.Mode = mode;
                }
            }
        }

        public class DrawSettings {
            public int[] Order { get; set; }
        }
    }
}
