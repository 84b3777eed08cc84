// Stand-in for the host's graph marker: a labelled point drawn on the display.
namespace Agilent.SA.Graph {
    public class GraphMarker {
        public string Label;
        public double X;
        public double Y;
        public bool Visible = true;
        /// <summary>The trace the marker sits on, its kind, the marker it is relative to (1-based) and its band wings.</summary>
        public GraphTrace TraceData;
        public Agilent.SA.UILib.MarkerMode Mode;
        public int RefNumber;
        public double Width;
        public bool WidthVisible;
        public bool WingFullHeight;
    }
}
