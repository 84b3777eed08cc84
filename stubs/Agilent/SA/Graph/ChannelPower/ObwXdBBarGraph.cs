// Stand-in for the host's x dB bandwidth bar of the OBW graph.
namespace Agilent.SA.Graph.ChannelPower {
    public class ObwXdBBarGraph {
        public XdBBoundaryResults XdBBoundaryResults { get; set; } = new XdBBoundaryResults();
        public bool Visible { get; set; }
    }
}
