// Stand-in for the host's SingleBurstShape: the single burst's shape.
namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement {
    public enum SingleBurstShape {
        SingleSymbol,
    }
}
