// Stand-in for the host's EVM time domain graph: error traces against symbol, drawn as lines and points.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class EvmTimeDomainGraph : Agilent.SA.Graph.DrawEngine.GTCDrawEngineAdapter {
        public EvmTimeDomainGraph() : base(2) {
            Name = "EvmTimeDomainGraph";
        }
    }
}
