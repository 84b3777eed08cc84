// Stand-in for the host's MSR channel power views: the power results or the carrier information table.
namespace Agilent.SA.Measurements.ChannelPower {
    public enum MsrView {
        PowerResults,
        CarrierInfo,
    }
}
