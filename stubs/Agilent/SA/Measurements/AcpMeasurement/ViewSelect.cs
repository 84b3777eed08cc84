// Stand-in for the host's Bluetooth ACP view choices: the RF envelope or the spectrum.
namespace Agilent.SA.Measurements.AcpMeasurement {
    public enum ViewSelect {
        Envelope,
        Spectrum,
        RFEnvelope = Envelope,
        RFSpectrum = Spectrum,
    }
}
