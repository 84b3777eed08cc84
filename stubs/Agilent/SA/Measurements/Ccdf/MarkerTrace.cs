// Stand-in for the host's CCDF marker trace choice: the trace a marker sits on (1-based, as the
// graph's traces: measured, Gaussian, reference).
namespace Agilent.SA.Measurements.Ccdf {
    public enum MarkerTrace {
        Measured = 1,
        Gaussian = 2,
        Reference = 3,
    }
}
