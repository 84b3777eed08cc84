// Stand-in for the host's BurstMapSelection: where the zone and burst map the analysis uses comes from.
namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement {
    public enum BurstMapSelection {
        AutoDetection, CustomMap, FchOnly, FchDcdBursts, Manual, NextFrame,
    }
}
