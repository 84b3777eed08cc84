// Stand-in for the host's WLAN power vs time view choice: the views the "ViewSwitch" setting names.
namespace Agilent.SA.Measurements.WlanPvT {
    public enum ViewSelect {
        RfEnvelope,
        RfRiseAndFall,
        Burst = RfEnvelope,
        RiseAndFall = RfRiseAndFall,
        RFEnvelope = RfEnvelope,
    }
}
