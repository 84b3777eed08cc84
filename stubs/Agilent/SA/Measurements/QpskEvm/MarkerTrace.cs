// Stand-in for the host's QPSK EVM marker traces: the I/Q polar trace and the magnitude, phase and EVM error traces
// (the names the views and panels use for each), and the eye and constellation traces.
namespace Agilent.SA.Measurements.QpskEvm {
    public enum MarkerTrace {
        IQPolar,
        Mag,
        Phase,
        EVM,
        // The names the marker panels give a marker's trace: the polar trace, and the phase error
        // trace read in degrees.
        Constellation = IQPolar,
        EyeI = IQPolar,
        EyePhase = Phase,
        Trace1 = IQPolar,
        Polar = IQPolar,
        MagError = Mag,
        Mag_Error = Mag,
        PhaseError = Phase,
        Phase_Error = Phase,
        TimerDomainEvm = EVM,
    }
}
