// Stand-in for the host's flexible capture measurement's FlexCapViewSelect: the choices its parameter holds
// (the View/Display keys write ResultMetrics and RfEnvelope, the container switches on Table and RFEnvelope).
namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement {
    public enum FlexCapViewSelect {
        Inventory,
        RFEnvelope,
        Table,
        ResultMetrics = Table,
        RfEnvelope = RFEnvelope,
    }
}
