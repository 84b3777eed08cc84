// Stand-in for the host's log plot RMS noise units: the unit an integrated noise marker gives.
namespace Agilent.SA.Measurements.LogPlot {
    public enum MarkerRmsNoiseType {
        PhaseDegree,
        PhaseRadians,
        TimeSec,
        dBc,
        Degree = PhaseDegree,
        Radian = PhaseRadians,
        Jitter = TimeSec,
        Dbc = dBc,
    }
}
