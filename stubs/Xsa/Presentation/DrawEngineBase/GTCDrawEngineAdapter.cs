// Stand-in for the host's draw engine adapter: the draw engine control the vector and error graphs derive from,
// and the draw hook delegates a display raises while it paints.
using System;

namespace Xsa.Presentation.DrawEngineBase {
    [System.ComponentModel.DesignerCategory("")]
    public class GTCDrawEngineAdapter : GTCDrawEngineWinform {
        public GTCDrawEngineAdapter(int numTraces) : base(numTraces) { }

        /// <summary>Raised before the traces are drawn; the arguments are DrawTraceEventArgs.</summary>
        public delegate void DrawBeforeDataEventHandler(object sender, EventArgs e);
    }
}
