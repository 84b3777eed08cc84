// Stand-in for the host's channel power remote results: the element of the MEAS/READ/FETC results array that holds each list.
namespace Agilent.SA.Measurements.ChannelPower {
    public enum ChannelPowerResult {
        CarrierPower = 3,
        CarrierPsd = 4,
    }
}
