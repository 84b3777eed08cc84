// Stand-in for the host's list power step view choice: the table views in the summary screen's order, then the RF envelope.
namespace Agilent.SA.Measurements.ListPowerStep {
    public enum ViewType {
        Summary,
        Setup,
        Result,
        RfEnvelope,
        RFEnvelopeView = RfEnvelope,
    }
}
