// Stand-in for the host's ACP offset frequency definitions: from the carrier's center or edge to the offset band's center or edge.
namespace Agilent.SA.Measurements.Acpr {
    public enum OffsetFreqDefineType {
        TableCenterToMeasBWCenter,
        TableCenterToMeasBWEdge,
        TableEdgeToMeasBWCenter,
        TableEdgeToMeasBWEdge,
    }
}
