// Stand-in for the host's PowerResultsSelection enum: which power results the MSR ACP table shows.
namespace Agilent.SA.Measurements.Acpr {
    public enum PowerResultsSelection {
        Total,
        Outer,
        OuterAndInner,
    }
}
