// Stand-in for the host's flexible capture measurement's FlexCapViewSelect: the choices its parameter holds.
namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement {
    public enum FlexCapViewSelect {
        Inventory,
        RFEnvelope,
        ResultMetrics,
        RfEnvelope,
        Table,
    }
}
