// Stand-in for the host's combined WLAN view choice: the result list, the RF envelope and the parameter list.
namespace Agilent.SA.Measurements.CombinedWlan {
    public enum ViewSelect {
        Results,
        RfEnvelope,
        Parameter,
        PowerList = Results,
        AMPTime = RfEnvelope,
        ParamList = Parameter
    }
}
