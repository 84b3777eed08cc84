// Stand-in for the host's channel bar of the channel power graph: the integration band of each carrier, drawn as a box (bar) or an arrow.
using System.Collections.Generic;

namespace Agilent.SA.Graph.ChannelPower {
    public class ChpBarGraph {
        public List<ResultsPerCarrier> ResultsPerCarrierList { get; set; } = new List<ResultsPerCarrier>();
        public bool Visible { get; set; }
        public bool BarVisible { get; set; }
        public bool ArrowVisible { get; set; }
    }
}
