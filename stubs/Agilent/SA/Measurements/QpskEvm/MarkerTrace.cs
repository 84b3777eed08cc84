// Stand-in for the host's QPSK EVM marker traces: the I/Q polar trace and the magnitude, phase and EVM error traces
// (the names the views and panels use for each), and the eye and constellation traces.
namespace Agilent.SA.Measurements.QpskEvm {
    public enum MarkerTrace {
        IQPolar,
        Mag,
        Phase,
        EVM,
        Constellation,
        EyeI,
        EyePhase,
        Trace1 = IQPolar,
        Polar = IQPolar,
        MagError = Mag,
        Mag_Error = Mag,
        PhaseError = Phase,
        Phase_Error = Phase,
        TimerDomainEvm = EVM,
    }
}
