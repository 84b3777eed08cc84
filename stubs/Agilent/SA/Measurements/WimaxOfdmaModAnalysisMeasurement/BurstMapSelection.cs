// Stand-in for the host's BurstMapSelection: where the zone and burst map the analysis uses comes from (the
// Zone/Data Burst Map menu's three); the other names the views read for these are aliases.
namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement {
    public enum BurstMapSelection {
        AutoDetection, CustomMap, FchOnly, NextFrame,
        Manual = CustomMap, FchDcdBursts = FchOnly,
    }
}
