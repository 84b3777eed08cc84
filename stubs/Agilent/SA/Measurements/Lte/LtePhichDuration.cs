// Stand-in for the host's LTE PHICH duration enum: auto detect, normal and extended.
namespace Agilent.SA.Measurements.Lte {
    public enum LtePhichDuration {
        Auto,
        Normal,
        Extended,
    }
}
