// Stand-in for the host graph's marker collection: markers looked up by index; one not made yet is made on first use.
using System.Collections.Generic;

namespace Agilent.SA.Graph {
    public class GraphMarkerList : List<GraphMarker> {
        public new GraphMarker this[int index] {
            get {
                while (Count <= index)
                    Add(new GraphMarker { Label = (Count + 1).ToString(), Visible = false });
                return base[index];
            }
            set { base[index] = value; }
        }
    }
}
