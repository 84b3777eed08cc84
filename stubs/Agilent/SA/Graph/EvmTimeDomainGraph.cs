// Stand-in for the host's EvmTimeDomainGraph: an error-vs-time trace graph, drawn by DisplayBase.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class EvmTimeDomainGraph : DisplayBase {
        public EvmTimeDomainGraph() : base(1) {
        }
    }
}
