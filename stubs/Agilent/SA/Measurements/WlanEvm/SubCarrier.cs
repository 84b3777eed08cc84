// Stand-in for the host's WLAN demodulation subcarrier selection.
namespace Agilent.SA.Measurements.WlanEvm {
    public enum SubCarrier {
        All,
        Pilot,
        Single
    }
}
