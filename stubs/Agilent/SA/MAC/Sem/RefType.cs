// Stand-in for the host's SEM reference type: what the offsets' relative limits are taken from
// (total power for a base station, PSD for a mobile, or the spectrum peak).
namespace Agilent.SA.MAC.Sem {
    public enum RefType {
        BTS,
        MS,
        SPECTRUMPEAK,
        TotalPwrRef = BTS,
        PSDRef = MS,
        PeakRef = SPECTRUMPEAK,
        TotalPower = BTS,
        Psd = MS,
        SpectralPeak = SPECTRUMPEAK,
        TotalPowerRef = BTS,
        PsdRef = MS,
        SpectrumPeakRef = SPECTRUMPEAK,
        PSD = MS,
        Peak = SPECTRUMPEAK,
        PsdMask = MS,
        MinimumMargin = SPECTRUMPEAK,
        None = BTS,
        PowerSpectralDentsity = MS,
        SpectrumPeak = SPECTRUMPEAK,
        CarrierTP = BTS,
        CarrierPSD = MS,
        CarrierMinMargin = SPECTRUMPEAK,
    }
}
