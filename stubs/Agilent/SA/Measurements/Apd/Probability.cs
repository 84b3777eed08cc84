// Stand-in for the host's APD probabilities: 1e-1 ... 1e-7.
namespace Agilent.SA.Measurements.Apd {
    public enum Probability {
        OneE1,
        OneE2,
        OneE3,
        OneE4,
        OneE5,
        OneE6,
        OneE7,
        Tenth = OneE1,
        Hundredth = OneE2,
        Thousandth = OneE3,
        Ten_thousandth = OneE4,
        Hundred_thousandth = OneE5,
        Millionth = OneE6,
        Ten_millionth = OneE7,
    }
}
