// Stand-in for the host's LTE-Advanced carrier choice that adds "all carriers" to the component carriers.
namespace Agilent.SA.Measurements.LteAdvCommon {
    public enum LteAdvExtendedCarrier {
        CC0, CC1, CC2, CC3, CC4, All,
        Cc0 = CC0, Cc1 = CC1, Cc2 = CC2, Cc3 = CC3, Cc4 = CC4,
    }
}
