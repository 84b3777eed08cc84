// Stand-in for the host's occupied bandwidth views: what the OBW screen shows (the graph with its results, or the boundaries).
namespace Agilent.SA.Measurements.OccupiedBW {
    public enum ObwView {
        GraphAndResults,
        Boundaries,
        MainView = GraphAndResults,
        Results = GraphAndResults,
        ObwAndXdbBoundaries = Boundaries,
    }
}
