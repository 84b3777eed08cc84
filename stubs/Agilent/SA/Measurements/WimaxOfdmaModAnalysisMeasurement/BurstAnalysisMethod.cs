// Stand-in for the host's BurstAnalysisMethod: how bursts are found for analysis (the Burst Analysis menu's
// three: from the burst map, a single burst, a uniform zone); the other names the views read for these are aliases.
namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement {
    public enum BurstAnalysisMethod {
        BurstMap, SingleBurst, UniformZone, AutoPowerThresholds, CompleteBurst, GroupOfSubcarriersBySymbol, GenericOFDMA, OFDM, Advanced,
        Auto = BurstMap, Map = BurstMap, DLorULMap = BurstMap, AnalysisFromFrameMap = BurstMap, Uniform = UniformZone,
    }
}
