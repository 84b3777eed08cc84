// Stand-in for the host's DigitalVideoIqErrorVsSymbolGraph: the error-vs-carrier graph of the digital video measurements (an IqErrorVsSymbolGraph).
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DigitalVideoIqErrorVsSymbolGraph : IqErrorVsSymbolGraph {
    }
}
