// Stand-in for the host's multi-carrier channel power views: the power results or the carrier information table.
namespace Agilent.SA.Measurements.ChannelPower {
    public enum McView {
        PowerResults,
        CarrierInfo,
    }
}
