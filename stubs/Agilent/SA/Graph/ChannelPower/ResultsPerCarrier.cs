// Stand-in for the host's bar of one carrier on the channel power graph: where it stands, its width and its power.
namespace Agilent.SA.Graph.ChannelPower {
    public class ResultsPerCarrier {
        public double X { get; set; }
        public double ReferenceBw { get; set; }
        public double Power { get; set; }
        /// <summary>The carrier's result value drawn as its bar.</summary>
        public double Value { get; set; }
    }
}
