// Stand-in for the host's APD trace export choice: one trace or all.
namespace Agilent.SA.Measurements.Apd {
    public enum ApdTraceWAll {
        Measured,
        Measured2,
        ExceededLimit,
        All,
    }
}
