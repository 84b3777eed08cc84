// Stand-in for the host's graph parameter names: the data dictionary names the graphs read.
namespace Agilent.SA.Graph {
    public static class GraphNameStrings {
        /// <summary>The flag that marks the markers' values as stale.</summary>
        public const string DirtyMarker = "DirtyMarker";
    }
}
