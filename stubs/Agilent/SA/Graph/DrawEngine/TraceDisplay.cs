// Stand-in for the host draw engine's traces as its draw callbacks hand them: a graph's traces by index.
using System.Collections.Generic;

namespace Agilent.SA.Graph.DrawEngine {
    public class TraceDisplay {
        private readonly IReadOnlyList<BasicTrace> _traces;

        public TraceDisplay(IReadOnlyList<BasicTrace> traces) {
            _traces = traces;
        }

        public BasicTrace this[int index] {
            get { return _traces[index]; }
        }

        public static implicit operator TraceDisplay(Agilent.SA.Graph.GraphTraceList traces) {
            return new TraceDisplay(traces);
        }
    }
}
