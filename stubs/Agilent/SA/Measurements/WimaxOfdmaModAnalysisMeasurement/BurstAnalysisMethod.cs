// Stand-in for the host's BurstAnalysisMethod: how bursts are found for analysis.
namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement {
    public enum BurstAnalysisMethod {
        Auto, AutoPowerThresholds, Map, BurstMap, DLorULMap, AnalysisFromFrameMap, Uniform, UniformZone, SingleBurst, CompleteBurst, GroupOfSubcarriersBySymbol, GenericOFDMA, OFDM, Advanced,
    }
}
