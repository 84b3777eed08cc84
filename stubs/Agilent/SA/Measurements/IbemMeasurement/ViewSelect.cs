// Stand-in for the host's Bluetooth in-band emission view choices: the RF envelope or the spectrum.
namespace Agilent.SA.Measurements.IbemMeasurement {
    public enum ViewSelect {
        RfEnvelope,
        RfSpectrum,
        RFEnvelope = RfEnvelope,
        Rf_Envelope = RfEnvelope,
        FFT_Spectrum = RfSpectrum,
    }
}
