// Stand-in for the host graph's trace list helpers: a hidden graph lets go of its trace data.
using System.Collections.Generic;

namespace Agilent.SA.Graph {
    public static class GraphTraceExtensions {
        public static void ReleaseResources(this List<GraphTrace> traces) {
            foreach (GraphTrace trace in traces) trace.Data = null;
        }
    }
}
