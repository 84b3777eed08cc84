// Stand-in for the host's graph marker: a labelled point drawn on the display, on a trace, with its kind and reference.
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Graph {
    public class GraphMarker {
        public string Label;
        private double _x;
        private int _xIndex;
        private double _y;
        public double X { get { return _x; } set { _x = value; XIndexSet = false; Placed = true; } }
        public double Y { get { return _y; } set { _y = value; Placed = true; } }
        /// <summary>The trace point it stands on (with TraceData).</summary>
        public int XIndex { get { return _xIndex; } set { _xIndex = value; XIndexSet = true; Placed = true; } }
        /// <summary>Whether the marker was given a place (X, Y or XIndex) since it was last turned Off.</summary>
        internal bool Placed { get; private set; }
        /// <summary>Whether XIndex was set after X: the marker is placed by its trace point, else by X.</summary>
        public bool XIndexSet { get; set; }
        public GraphTrace TraceData;
        /// <summary>The marker (from 1) a delta marker is taken from.</summary>
        public int RefNumber;
        private MarkerMode _mode;
        /// <summary>Its kind; turning it Off takes its place away until it is placed again.</summary>
        public MarkerMode Mode { get { return _mode; } set { _mode = value; if (value == MarkerMode.Off) Placed = false; } }
        public bool WidthVisible;
        public bool Visible = true;
        public double Width;
        /// <summary>The band's widths left and right of the marker (a log axis makes them differ).</summary>
        public double LeftWidth;
        public double RightWidth;
        public bool WingFullHeight;
        /// <summary>Drawn with a hat (a continuous peak marker).</summary>
        public bool WithHat;
        /// <summary>Whether a vertical line is drawn through the marker, and that line.</summary>
        public bool DrawVLine;
        public bool DrawHLine;
        public VertDisplayLine VertLine = new VertDisplayLine();

        /// <summary>Raised by Update, when the marker's new place is to be drawn.</summary>
        public event System.EventHandler Updated;

        /// <summary>Tells the graph that holds the marker to draw it at its new place.</summary>
        public void Update() {
            Updated?.Invoke(this, System.EventArgs.Empty);
        }
    }
}
