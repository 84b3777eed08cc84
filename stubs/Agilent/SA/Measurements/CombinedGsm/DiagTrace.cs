// Stand-in for the host's combined GSM diagnostic trace choice: which internal trace the diagnostic display shows.
namespace Agilent.SA.Measurements.CombinedGsm {
    public enum DiagTrace {
        Spectrum,
        Fine,
        Coarse,
        FreqError,
        AvgPower,
        PeakPower,
        Roughness,
        Iq,
        SRF0,
        SRF1,
        HardDecision,
    }
}
