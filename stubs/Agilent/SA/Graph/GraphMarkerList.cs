// Stand-in for the host graph's marker list: the markers a graph draws, taken by a signed or an
// unsigned (SelectedMarker based) index.
using System.Collections.Generic;

namespace Agilent.SA.Graph {
    public class GraphMarkerList : List<GraphMarker> {
        public GraphMarker this[uint index] {
            get { return this[(int)index]; }
        }

        /// <summary>The graph's selected marker (from 1), as its owner gives it.</summary>
        internal System.Func<int> Selected;

        /// <summary>The number (from 1) of the marker the graph's marker functions act on: the graph's selected marker, 1 before one is selected.</summary>
        public int SelectedMarkerNum {
            get { int n = Selected == null ? 0 : Selected(); return n > 0 ? n : 1; }
        }
    }
}
