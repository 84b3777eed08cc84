// Stand-in for the host's log plot soft key help topic numbers.
namespace Agilent.SA.Measurements.LogPlot {
    public enum SoftKeyIDs {
        MarkerFunction = 19073,
        MarkerFunctionSpot,
        RmsIntegratedNoise,
        MarkerFunctionBandAdjust,
        MarkerBandSpan,
        MarkerBandLeft,
        MarkerBandRight,
        MarkerTable,
    }
}
