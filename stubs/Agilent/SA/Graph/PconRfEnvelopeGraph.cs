// Stand-in for the host's PconRfEnvelopeGraph: a power step result graph (the set slots' trace over time); draws as the draw engine graph does.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PconRfEnvelopeGraph : Xsa.Presentation.DrawEngineBase.DrawEngineGraph {
        public PconRfEnvelopeGraph() : base(2) {
        }
    }
}
