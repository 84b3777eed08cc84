// Stand-in for the host's flexible capture RF envelope results: the envelope and hold traces of the last capture,
// its sample count, interval and information bandwidth, and the flags the view reads and clears.
namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement {
    public class FlexCapRFEnvelopeResultManager {
        public object ResultManagerSync { get; } = new object();
        /// <summary>Whether the envelope is computed (the RF envelope view is shown).</summary>
        public bool Enabled { get; set; }
        public bool ResultsUpdated { get; set; }
        public int NumOfIQPairs { get; private set; }
        public double ActualInfoBw { get; private set; }
        public double ActualSampleInterval { get; private set; }
        public float[] RFEnvelopeTrace { get; private set; } = new float[0];
        public float[] MaxHoldTrace { get; private set; } = new float[0];
        public float[] MinHoldTrace { get; private set; } = new float[0];

        /// <summary>Takes a new capture's envelope; the hold traces keep the highest and lowest of each point.</summary>
        public void Update(float[] envelope, double sampleInterval, double infoBw) {
            lock (ResultManagerSync) {
                bool same = MaxHoldTrace.Length == envelope.Length;
                float[] max = new float[envelope.Length], min = new float[envelope.Length];
                for (int i = 0; i < envelope.Length; i++) {
                    max[i] = same ? System.Math.Max(MaxHoldTrace[i], envelope[i]) : envelope[i];
                    min[i] = same ? System.Math.Min(MinHoldTrace[i], envelope[i]) : envelope[i];
                }
                RFEnvelopeTrace = envelope;
                MaxHoldTrace = max;
                MinHoldTrace = min;
                NumOfIQPairs = envelope.Length;
                ActualSampleInterval = sampleInterval;
                ActualInfoBw = infoBw;
                ResultsUpdated = true;
            }
        }
    }
}
