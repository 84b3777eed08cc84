// Stand-in for the host graph's marker list: the markers a graph draws, taken by a signed or an
// unsigned (SelectedMarker based) index.
using System.Collections.Generic;

namespace Agilent.SA.Graph {
    public class GraphMarkerList : List<GraphMarker> {
        /// <summary>The engine's bank of markers a graph can show.</summary>
        public const int BankSize = 12;

        public GraphMarker this[uint index] {
            get { return this[(int)index]; }
        }

        /// <summary>The marker at index; a graph that has not made its markers yet gets the engine's bank (off markers) first.</summary>
        public new GraphMarker this[int index] {
            get {
                while (Count <= index && Count < BankSize)
                    Add(new BankMarker { Label = (Count + 1).ToString(), Mode = MarkerMode.Off });
                return base[index];
            }
            set { base[index] = value; }
        }

        /// <summary>A marker of the engine's bank, made Off.</summary>
        private sealed class BankMarker : BasicMarker {
        }

        /// <summary>Whether the marker is one of the engine's bank that is off and that the graph's code left unplaced since it was made Off or
        /// hid (such a marker is not drawn).</summary>
        internal static bool IsBankMarkerOff(GraphMarker marker) {
            return marker is BankMarker && marker.Mode == MarkerMode.Off && (!marker.Placed || !marker.Visible);
        }

        /// <summary>The graph's selected marker (from 1), as its owner gives it.</summary>
        internal System.Func<int> Selected;

        /// <summary>The number (from 1) of the marker the graph's marker functions act on: the graph's selected marker, 1 before one is selected.</summary>
        public int SelectedMarkerNum {
            get { int n = Selected == null ? 0 : Selected(); return n > 0 ? n : 1; }
            set { if (Select != null) Select(value); }
        }

        /// <summary>Selects a marker (from 1) on the owning graph.</summary>
        internal System.Action<int> Select;
    }
}
