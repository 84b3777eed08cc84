// Stand-in for the host's occupied bandwidth views: what the OBW screen shows.
namespace Agilent.SA.Measurements.OccupiedBW {
    public enum ObwView {
        GraphAndResults,
        Boundaries,
        ObwAndXdbBoundaries,
        MainView = GraphAndResults,
        Results = Boundaries,
    }
}
