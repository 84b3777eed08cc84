// Stand-in for the host's OFDMA spectral flatness graph: the flatness of each subcarrier against
// its upper and lower limit lines (three traces), drawn as the symbol error graph draws its traces.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class OfdmaSpectralFlatnessGraph : IqErrorVsSymbolGraph {
        public OfdmaSpectralFlatnessGraph() {
            Name = "OfdmaSpectralFlatnessGraph";
        }
    }
}
