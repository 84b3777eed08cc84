// Stand-in for the host's ORFS switching (transient) reference power type.
namespace Agilent.SA.MAC.Orfs {
    public enum TransRefPowerType {
        Average,
        MaxHold,
    }
}
