// Stand-in for the host's graph trace holder (the base of the swept result trace holder): where a result trace lies in frequency and how many of its points are valid.
namespace Agilent.SA.Measurements.ChannelPower {
    public class GraphTraceHolder {
        public int NumberOfPoints { get; set; }
        public int ValidNumberOfPoints { get; set; }
        public double StartFrequency { get; set; }
        public double Span { get; set; }
    }
}
