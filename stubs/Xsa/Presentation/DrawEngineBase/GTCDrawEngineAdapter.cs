// Stand-in for the host's draw engine adapter: the draw engine control the vector and error graphs derive from,
// and the draw hook delegates a display raises while it paints.
using System;

namespace Xsa.Presentation.DrawEngineBase {
    [System.ComponentModel.DesignerCategory("")]
    public class GTCDrawEngineAdapter : GTCDrawEngineWinform {
        public GTCDrawEngineAdapter(int numTraces) : this(numTraces, true) {
        }

        protected GTCDrawEngineAdapter(int numTraces, bool markers) : base(numTraces, markers) {
            CData = new Agilent.SA.Graph.CData(base.CData);
            CData.Count = numTraces;
        }

        /// <summary>The bar data (its sets' values shown in the display's trace data too), drawing settings and scale of a bar graph drawn by the engine.</summary>
        public new Agilent.SA.Graph.CData CData { get; }
        public Agilent.SA.Graph.CScale CScale { get; } = new Agilent.SA.Graph.CScale();

        /// <summary>Raised before the traces are drawn; the arguments are DrawTraceEventArgs.</summary>
        public delegate void DrawBeforeDataEventHandler(object sender, EventArgs e);
    }
}
