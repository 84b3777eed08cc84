// Stand-in for the host graph's trace collection: the traces of a display, in order.
using System.Collections.Generic;

namespace Agilent.SA.Graph {
    public class GraphTraceList : List<GraphTrace> {
        /// <summary>Drops every trace's data; the next update fills it again.</summary>
        public void ReleaseResources() {
            foreach (GraphTrace t in this)
                t.Data = null;
        }
    }
}
