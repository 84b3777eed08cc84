// Stand-in for the host graph's symbol data settings: how many trace points make one symbol.
namespace Agilent.SA.Graph {
    public class SymbolData {
        public short XPointsPerSymbol { get; set; } = 1;
        public short PointsPerSymbol { get; set; } = 1;

        private readonly System.Collections.Generic.List<SymbolSegment> _traces = new System.Collections.Generic.List<SymbolSegment>();

        /// <summary>The segment settings of a trace, made on first use.</summary>
        public SymbolSegment this[int trace] {
            get {
                while (_traces.Count <= trace) _traces.Add(new SymbolSegment());
                return _traces[trace];
            }
        }
    }
}
