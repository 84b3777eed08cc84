// Stand-in for the host's marker results of a graph.
namespace Agilent.SA.Graph.ChannelPower {
    public class MarkerResults {
        public SelectMarkerText SelectMarkerText { get; } = new SelectMarkerText();
    }
}
