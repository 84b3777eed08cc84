// Stand-in for the host's WLAN power vs time averaging type.
namespace Agilent.SA.Measurements.WlanPvT {
    public enum AverageTypePvT {
        Power,
        Logarithmic,
        VIDEO,
        LinPwr = Power,
        Log = Logarithmic,
    }
}
