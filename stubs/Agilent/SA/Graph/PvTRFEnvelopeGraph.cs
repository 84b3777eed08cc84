// Stand-in for the host's PvTRFEnvelopeGraph: the RF envelope graph of power vs time: the burst's traces, limit masks and markers across the set time span; draws as the draw engine graph does, each point at its time.
using System.Drawing;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTRFEnvelopeGraph : Xsa.Presentation.DrawEngineBase.DrawEngineGraph {
        public PvTRFEnvelopeGraph() : base(5) {
            XUnit = "s";
        }

        /// <summary>A point at its time (its trace's start and step), so a time span narrower than the slot shows that part of it.</summary>
        protected override float TracePointX(GraphTrace trace, int i, int n, Rectangle r) {
            return trace.StepX > 0 ? XToPixel(trace.StartX + i * trace.StepX, r) : base.TracePointX(trace, i, n, r);
        }
    }
}
