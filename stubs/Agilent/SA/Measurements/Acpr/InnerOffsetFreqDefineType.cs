// Stand-in for the engine's inner offset frequency definition (the AcpInnerOffsetFreqDefineArray values): from where to where an inner offset is measured.
namespace Agilent.SA.Measurements.Acpr {
    public enum InnerOffsetFreqDefineType {
        CarrierCenterToMeasBwCenter,
        CarrierCenterToMeasBWEdge,
        CarrierEdgeToMeasBwCenter,
        CarrierEdgeToMeasBWEdge,
        SubblockEdgeToMeasBwCenter,
        SubblockEdgeToMeasBwEdge,
    }
}
