// Stand-in for the waveform measurement's views: the RF envelope, or the I and Q traces.
namespace Agilent.SA.Measurements.Waveform {
    public enum ViewType {
        RFEnvelope,
        IQTrace,
        EnvelopeWaveform = RFEnvelope,
        IqWaveform = IQTrace,
        IQ = IQTrace
    }
}
