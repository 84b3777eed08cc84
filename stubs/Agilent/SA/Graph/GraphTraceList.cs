// Stand-in for the host's trace collection of a graph: the traces by index.
using System.Collections.Generic;

namespace Agilent.SA.Graph {
    public class GraphTraceList : List<GraphTrace> {
        /// <summary>The index of the trace that marker actions apply to (kept).</summary>
        public int SelectedTrace { get; set; }

        /// <summary>The trace at the index; a graph holds its traces from the start, so one asked for past the last is made.</summary>
        public new GraphTrace this[int index] {
            get {
                while (Count <= index) Add(new TraceData());
                return base[index];
            }
            set { base[index] = value; }
        }

        /// <summary>The traces, by index (the list itself).</summary>
        public GraphTraceList Items { get { return this; } }

        /// <summary>Drops every trace's points.</summary>
        public void ReleaseResources() {
            foreach (GraphTrace t in this) t.ReleaseResources();
        }
    }
}
