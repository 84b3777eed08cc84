// Stand-in for the host graph's marker list: the markers a graph draws, taken by a signed or an
// unsigned (SelectedMarker based) index.
using System.Collections.Generic;

namespace Agilent.SA.Graph {
    public class GraphMarkerList : List<GraphMarker> {
        /// <summary>The marker (1-based) the graph's readout follows.</summary>
        public int SelectedMarkerNum { get; set; }

        public GraphMarker this[uint index] {
            get { return this[(int)index]; }
        }
    }
}
