// Stand-in for the host's disturbance analyzer view choices: the graph with its list, or the measurement results; the graph or the click analysis.
namespace Agilent.SA.Measurements.DisturbanceAnalyzer {
    public enum View {
        Normal,
        MeasurementResults,
        Graph,
        Analysis,
    }
}
