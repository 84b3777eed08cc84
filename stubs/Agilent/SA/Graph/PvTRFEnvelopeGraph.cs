// Stand-in for the host's PvTRFEnvelopeGraph: the RF envelope graph of power vs time: the burst's traces, limit masks and markers across the set time span; draws as the draw engine graph does, each point at its time.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTRFEnvelopeGraph : Xsa.Presentation.DrawEngineBase.DrawEngineGraph {
        public PvTRFEnvelopeGraph() : base(5) {
            XUnit = "s";
            PointsAtX = true;
        }
    }
}
