// Stand-in for the host's trace collection call that frees the traces' points while a view is hidden.
using System.Collections.Generic;

namespace Agilent.SA.Graph {
    public static class GraphTraceList {
        public static void ReleaseResources(this List<GraphTrace> traces) {
            foreach (GraphTrace t in traces) t.ReleaseResources();
        }
    }
}
