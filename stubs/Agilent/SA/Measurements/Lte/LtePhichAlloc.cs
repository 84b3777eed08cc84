// Stand-in for the host's LTE PHICH allocation (Ng) enum: auto detect and the four Ng values, in the order of the panel's labels.
namespace Agilent.SA.Measurements.Lte {
    public enum LtePhichAlloc {
        Auto,
        OneSixth,
        Half,
        One,
        Two,
    }
}
