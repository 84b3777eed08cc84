// Stand-in for the host's LTE-Advanced composite EVM view choice: the summary views and the RF envelope.
namespace Agilent.SA.Measurements.LteAdvCevm {
    public enum ViewSelect {
        Summary,
        Parameter,
        Results,
        RFEnvelope,
        ParameterSetSelect = Parameter,
        HWArule = Results,
        RfEnvelope = RFEnvelope,
    }
}
