// Stand-in for the host's constellation graph: I against Q, the vector lines and the symbol dots.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class ConstellationGraph : Agilent.SA.Graph.DrawEngine.GTCDrawEngineAdapter {
        public ConstellationGraph() : base(2) {
            Name = "ConstellationGraph";
        }
    }
}
