// Stand-in for the host's spot frequency view choice: the graph or the table (Graphical and Numerical name the same two).
namespace Agilent.SA.Measurements.SpotFrequency {
    public enum ViewSelect {
        GRAPH,
        TABLE,
        Graphical = GRAPH,
        Numerical = TABLE,
    }
}
