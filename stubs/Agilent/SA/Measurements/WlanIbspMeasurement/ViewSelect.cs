// Stand-in for the host's WLAN in-band spurious view choices: the RF envelope with its power, the spectrum, or the spectrogram.
namespace Agilent.SA.Measurements.WlanIbspMeasurement {
    public enum ViewSelect {
        EnvelopePower,
        Spectrum,
        SPECTROGRAM,
        RFEnvelope = EnvelopePower,
        RfSpectrum = Spectrum,
    }
}
