// Stand-in for the host's bar of one carrier on the channel power graph: where it stands, its width and its power.
namespace Agilent.SA.Graph.ChannelPower {
    public class ResultsPerCarrier {
        public ResultsPerCarrier() {
        }

        public ResultsPerCarrier(double referenceBw, double x) {
            ReferenceBw = referenceBw;
            X = x;
        }

        public double X { get; set; }
        public double ReferenceBw { get; set; }
        public double Power { get; set; }
        /// <summary>The carrier's result value drawn as its bar.</summary>
        public double Value { get; set; }
        /// <summary>Whether the carrier is measured (an off carrier is not drawn), and its name above its bar.</summary>
        public bool MeasureOn { get; set; } = true;
        public string CarrierName { get; set; }
    }
}
