// Stand-in for the host's ScanType choices of the FrequencyScan measurement: a stepped (receiver) or a swept scan, or a time-domain (FFT) scan.
namespace Agilent.SA.Measurements.FrequencyScan {
    public enum ScanType {
        Stepped,
        Swept,
        TimeDomain,
        Arbitrary,
        Discrete,
        IPH,
        LinearFrequency,
        LogP,
        Normal,
        PrePostSel,
        SAexternal,
        Smooth,
        Waveform,
        ZeroSpan,
        audio_dsb,
        FFT = TimeDomain,
    }
}
