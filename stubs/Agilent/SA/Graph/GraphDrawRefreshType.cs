// Stand-in for the host graph's redraw kinds: the whole graph, or what changed (adapting to the new data).
namespace Agilent.SA.Graph {
    public enum GraphDrawRefreshType {
        GraphDrawRefreshAll,
        GraphDrawRefreshAdapt,
    }
}
