// Stand-in for the LTE measurements' uplink sync type enum: the choices the code names.
namespace Agilent.SA.Measurements.Lte {
    public enum LteCevmUlSyncType {
        Puschdmrs,
        Pucchdmrs,
        Srs,
        Prach,
        Csrs,
    }
}
