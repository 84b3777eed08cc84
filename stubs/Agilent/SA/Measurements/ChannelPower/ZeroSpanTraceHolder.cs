// Stand-in for the host's zero span (gate view) trace holder: the length and sweep time of the last time-domain trace.
namespace Agilent.SA.Measurements.ChannelPower {
    public class ZeroSpanTraceHolder {
        public int DataAmount { get; set; }
        public int NumberOfValidPoints { get; set; }
        public double SweepTime { get; set; }
        public bool EnableUnseenTrace { get; set; }
        /// <summary>The trace the time-domain points belong to, and the points (null until a zero span sweep); UnseenTrace holds what fell between display points.</summary>
        public int TraceIndex { get; set; }
        public float[] Trace { get; set; }
        public float[] UnseenTrace { get; set; }
    }
}
