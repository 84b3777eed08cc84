// Stand-in for the host's WLAN power vs time limit choice, which ramps a failed limit test names.
namespace Agilent.SA.Measurements.WlanPvT {
    public enum Fail {
        Up,
        Down,
        Both,
    }
}
