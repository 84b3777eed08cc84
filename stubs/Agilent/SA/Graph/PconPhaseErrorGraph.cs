// Stand-in for the host's PconPhaseErrorGraph: a power step result graph (the set slots' trace over time); draws as the draw engine graph does.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PconPhaseErrorGraph : Xsa.Presentation.DrawEngineBase.DrawEngineGraph {
        public PconPhaseErrorGraph() : base(2) {
        }
    }
}
