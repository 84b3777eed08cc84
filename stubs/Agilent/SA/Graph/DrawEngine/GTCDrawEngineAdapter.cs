// Stand-in for the host's draw engine adapter: the draw hook delegates a display raises while it paints.
using System;

namespace Agilent.SA.Graph.DrawEngine {
    public static class GTCDrawEngineAdapter {
        /// <summary>Raised before the traces are drawn; the arguments are DrawTraceEventArgs.</summary>
        public delegate void DrawBeforeDataEventHandler(object sender, EventArgs e);
    }
}
