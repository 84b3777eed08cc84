// Stand-in for the host's selected marker text of a graph.
namespace Agilent.SA.Graph.ChannelPower {
    public class SelectMarkerText : TextDisplay {
        public SelectMarkerText() : base("", "") {
        }

        /// <summary>The band function the text shows.</summary>
        public Agilent.SA.Spectrum.BandFunctionType BFMode { get; set; }
    }
}
