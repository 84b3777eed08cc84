// Stand-in for the host's W-CDMA timing estimation: channel by channel or global.
namespace Agilent.SA.Measurements.WcdmaEnums {
    public enum TimingEstimationType {
        ByChannel,
        Global,
    }
}
