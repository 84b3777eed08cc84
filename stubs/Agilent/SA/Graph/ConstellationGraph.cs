// Stand-in for the host's ConstellationGraph: an I/Q polar (constellation) graph, drawn by DisplayBase.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class ConstellationGraph : DisplayBase {
        public ConstellationGraph() : base(1) {
        }
    }
}
