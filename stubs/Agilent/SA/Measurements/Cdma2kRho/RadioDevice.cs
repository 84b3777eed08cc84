// Stand-in for the host's cdma2000 radio device: the base station or the mobile, with the other names the code gives them.
namespace Agilent.SA.Measurements.Cdma2kRho {
    public enum RadioDevice {
        BTS,
        MS,
        Base = BTS,
        Mobile = MS,
    }
}
