// Stand-in for the host graph's symbol data settings: how many trace points make one symbol.
namespace Agilent.SA.Graph {
    public class SymbolData {
        public short XPointsPerSymbol { get; set; } = 1;
        public short PointsPerSymbol { get; set; } = 1;
        /// <summary>The X step between two trace points (symbols).</summary>
        public double XDelta { get; set; } = 1;
        /// <summary>Each symbol's segment (colour index), as given.</summary>
        public short[] Segs { get; set; }
        /// <summary>The Y unit the data is in, as given.</summary>
        public string YUnit { get; set; }

        private readonly System.Collections.Generic.Dictionary<int, TraceDataSettings> _traces = new System.Collections.Generic.Dictionary<int, TraceDataSettings>();

        /// <summary>The data settings of one trace (0-based).</summary>
        public TraceDataSettings this[int trace] {
            get {
                TraceDataSettings t;
                if (!_traces.TryGetValue(trace, out t)) _traces[trace] = t = new TraceDataSettings();
                return t;
            }
        }

    }
}
