// Stand-in for the host graph's symbol data settings: how many trace points make one symbol.
namespace Agilent.SA.Graph {
    public class SymbolData {
        public short XPointsPerSymbol { get; set; } = 1;
        public short PointsPerSymbol { get; set; } = 1;
    }
}
