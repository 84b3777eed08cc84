// Stand-in for the host's x dB bandwidth of the OBW graph: the band (center X, width ReferenceBw) that stays within XdB of the peak Value.
namespace Agilent.SA.Graph.ChannelPower {
    public class XdBBoundaryResults {
        public double X { get; set; }
        public double ReferenceBw { get; set; }
        public double XdB { get; set; }
        public double Value { get; set; }
    }
}
