// Stand-in for the host's zero span (gate view) trace holder: the length and sweep time of the last time-domain trace.
namespace Agilent.SA.Measurements.ChannelPower {
    public class ZeroSpanTraceHolder {
        public int DataAmount { get; set; }
        public int NumberOfValidPoints { get; set; }
        public double SweepTime { get; set; }
        public bool EnableUnseenTrace { get; set; }
    }
}
