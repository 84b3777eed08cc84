// Stand-in for the host's transmit analysis marker traces: the RF envelope, the demod waveform (or polar graph) and the RF spectrum, numbered as the screen's graphs.
namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement {
    public enum MarkerTrace {
        RfEnvelope,
        Demod,
        RfSpectrum,
        Spectrum = RfEnvelope,
        Waveform = Demod,
        SpectrumTrace = RfSpectrum,
    }
}
