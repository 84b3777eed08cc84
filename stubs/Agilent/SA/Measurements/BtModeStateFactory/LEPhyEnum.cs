// Stand-in for the host's Bluetooth low energy physical layers.
namespace Agilent.SA.Measurements.BtModeStateFactory {
    public enum LEPhyEnum {
        One_Mbps,
        Two_Mbps,
        Coded,
        CCBT_LE_PhyCTE,
        CCBT_LE_Phy1M = One_Mbps,
    }
}
