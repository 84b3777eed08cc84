// Stand-in for the host's ORFS power reference carrier: chosen automatically, the maximum power carrier or the set reference carrier.
namespace Agilent.SA.MAC.Orfs {
    public enum PowRefCarrierType {
        Auto,
        MaxPowerCarrier,
        Ref,
        RefCarr,
        RefCarrier,
    }
}
