// Stand-in for the host's graph marker: a labelled point drawn on the display.
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Graph {
    public class GraphMarker {
        public string Label;
        public double X;
        public double Y;
        /// <summary>Off markers are not drawn.</summary>
        public MarkerMode Mode = MarkerMode.Normal;
        /// <summary>The marker a delta or referenced marker is relative to.</summary>
        public int RefNumber;
        /// <summary>The trace the marker sits on.</summary>
        public GraphTrace TraceData;

        /// <summary>The index of the trace point at X.</summary>
        public int XIndex {
            get { return TraceData == null ? 0 : TraceData.IndexOf(X); }
        }
    }
}
