// Stand-in for the host's SEM offset frequency definition: what an offset frequency is measured from and to.
namespace Agilent.SA.Measurements.Sem {
    public enum OffsetFreqDefineType {
        Center,
        CarrierEdgeToCenter,
        CarrierEdgeToEdge,
        CloserEdge,
        RFBWEdgeToMeasBWCenter,
        RFBWEdgeToMeasBWEdge,
    }
}
