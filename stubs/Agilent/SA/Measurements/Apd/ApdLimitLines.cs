// Stand-in for the host's APD limit line export choice.
namespace Agilent.SA.Measurements.Apd {
    public enum ApdLimitLines {
        One,
        LimitLines1 = One,
    }
}
