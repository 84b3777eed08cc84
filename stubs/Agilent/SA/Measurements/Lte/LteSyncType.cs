// Stand-in for the LTE measurements' sync type enum: the choices the code names.
namespace Agilent.SA.Measurements.Lte {
    public enum LteSyncType {
        Normal,
        Secondary,
    }
}
