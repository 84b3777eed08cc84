// Stand-in for the host's cdma2000 rho marker traces: the I/Q polar trace, the magnitude, phase and
// EVM error traces, and the code domain power and per-slot traces (the names the views use for each).
namespace Agilent.SA.Measurements.Cdma2kRho {
    public enum MarkerTrace {
        IqTrace,
        MagErrorTrace,
        PhaseErrorTrace,
        EvmTrace,
        CDPowerTrace,
        EvmVsSlotTrace,
        PeakCDEvsSlotTrace,
        FreqErrorTrace,
        Polar = IqTrace,
        MagError = MagErrorTrace,
        PhaseError = PhaseErrorTrace,
        EVM = EvmTrace,
    }
}
