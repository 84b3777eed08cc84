// Stand-in for the host's Bluetooth in-band emission marker traces: a marker is on the RF envelope or on the spectrum.
namespace Agilent.SA.Measurements.IbemMeasurement {
    public enum MarkerTrace {
        Envelope,
        Spectrum,
        RFEnvelope = Envelope,
        RFSpectrum = Spectrum,
    }
}
