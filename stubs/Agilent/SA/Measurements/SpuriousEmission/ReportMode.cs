// Stand-in for the host's spurious emission report mode: every spur found, or only those that fail their limit.
namespace Agilent.SA.Measurements.SpuriousEmission {
    public enum ReportMode {
        AllSpurs,
        LimitTest,
        MinMergetable,
        All = AllSpurs,
    }
}
