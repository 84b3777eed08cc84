// Stand-in for the host's draw engine adapter: the display the vector graphs derive from, and the
// draw hook delegates a display raises while it paints.
using System;

namespace Agilent.SA.Graph.DrawEngine {
    [System.ComponentModel.DesignerCategory("")]
    public class GTCDrawEngineAdapter : GPSADisplay {
        public GTCDrawEngineAdapter() : this(2) { }
        public GTCDrawEngineAdapter(int numTraces) : base(numTraces) { }

        /// <summary>Raised before the traces are drawn; the arguments are DrawTraceEventArgs.</summary>
        public delegate void DrawBeforeDataEventHandler(object sender, EventArgs e);
    }
}
