// Stand-in for the LTE measurements' downlink sync type enum: the choices the code names.
namespace Agilent.SA.Measurements.Lte {
    public enum LteCevmDlSyncType {
        Normal,
        Secondary,
    }
}
