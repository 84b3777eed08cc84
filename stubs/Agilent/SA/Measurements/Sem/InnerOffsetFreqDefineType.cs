// Stand-in for the engine's inner offset frequency definition: where a multi-carrier mask's inner offset (between carriers or sub-blocks) is measured from and to.
namespace Agilent.SA.Measurements.Sem {
    public enum InnerOffsetFreqDefineType {
        CarrierCenterToMeasBWCenter,
        CarrierCenterToMeasBWEdge,
        CarrierEdgeToMeasBWCenter,
        CarrierEdgeToMeasBWEdge,
        FaceEdgeToMeasBwCenter,
        FaceEdgeToMeasBwEdge,
    }
}
