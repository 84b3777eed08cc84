// Stand-in for the host's APD views: the graph with the signal list, or the limits table.
namespace Agilent.SA.Measurements.Apd {
    public enum ViewType {
        Meas,
        Table,
    }
}
