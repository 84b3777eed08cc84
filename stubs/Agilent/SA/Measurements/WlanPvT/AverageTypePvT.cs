// Stand-in for the host's WLAN power vs time averaging type.
namespace Agilent.SA.Measurements.WlanPvT {
    public enum AverageTypePvT {
        Power,
        LinPwr = Power,
        Logarithmic,
        Log = Logarithmic,
        VIDEO,
    }
}
