// Stand-in for the host's selected marker text of a graph.
namespace Agilent.SA.Graph.ChannelPower {
    public class SelectMarkerText : TextDisplay {
        public SelectMarkerText() : base("", "") {
        }

        /// <summary>Whether the text is drawn in the band function form.</summary>
        public bool BFMode { get; set; }
    }
}
