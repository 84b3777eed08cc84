// Stand-in for the engine's complex spectrum result trace holder: the last spectrum trace with where it lies in frequency.
namespace Agilent.SA.Measurements.ComplexSpectrum {
    public class SpecDeltaTraceHolder : ChannelPower.TraceHolder {
        public float[] ResultTrace { get; set; } = new float[0];
    }
}
