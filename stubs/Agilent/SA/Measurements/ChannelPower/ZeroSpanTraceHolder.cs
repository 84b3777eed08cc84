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

        /// <summary>Holds a burst's envelope of n points as trace 0 (the in-band power over the middle 80% of the
        /// sweep, the floor outside it) with the sweep time given, and returns the envelope.</summary>
        public float[] HoldBurst(int n, double inBand, double floor, double sweepTime) {
            float[] envelope = new float[n];
            for (int i = 0; i < n; i++) envelope[i] = (float)(i >= n / 10 && i < n - n / 10 ? inBand : floor);
            TraceIndex = 0;
            Trace = envelope;
            DataAmount = n;
            NumberOfValidPoints = n;
            SweepTime = sweepTime;
            return envelope;
        }
    }
}
