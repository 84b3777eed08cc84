// Stand-in for the host's IqErrorVsSymbolGraph: a trace graph of an error (EVM, magnitude, phase, MER, ...) against symbol or carrier, drawn by DisplayBase.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class IqErrorVsSymbolGraph : DisplayBase {
        public IqErrorVsSymbolGraph() : base(1) {
        }
    }
}
