// Stand-in for the host's disturbance analyzer view choices: the graph with its list (Normal, as the container's
// Graph), or the measurement results (as the container's click Analysis).
namespace Agilent.SA.Measurements.DisturbanceAnalyzer {
    public enum View {
        Normal,
        MeasurementResults,
        Graph = Normal,
        Analysis = MeasurementResults,
    }
}
