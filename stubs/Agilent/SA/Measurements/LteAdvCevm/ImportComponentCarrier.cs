// Stand-in for the host's choice of the LTE-Advanced component carrier that a carrier setup import fills: all, or one of five.
namespace Agilent.SA.Measurements.LteAdvCevm {
    public enum ImportComponentCarrier {
        All = -1,
        CC0,
        CC1,
        CC2,
        CC3,
        CC4,
    }
}
