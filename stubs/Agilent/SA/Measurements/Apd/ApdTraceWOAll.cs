// Stand-in for the host's APD trace import choice: one of the two measured traces (no "all").
namespace Agilent.SA.Measurements.Apd {
    public enum ApdTraceWOAll {
        Measured,
        Measured2,
    }
}
