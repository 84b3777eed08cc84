// Stand-in for the host's WiMAX OFDMA choice whether the pilots count in the RCE results (the advanced menu's key).
namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement {
    public enum PilotInRceResult {
        Include,
        Exclude,
        Excluded = Exclude,
    }
}
