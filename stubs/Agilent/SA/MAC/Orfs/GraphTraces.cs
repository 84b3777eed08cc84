// Stand-in for the host's ORFS RF envelope graph's traces: the modulation and the switching (transient) power over time.
namespace Agilent.SA.MAC.Orfs {
    public enum GraphTraces {
        ResultGraphPowerVsTime_Modulation,
        ResultGraphPowerVsTime_Transient,
    }
}
