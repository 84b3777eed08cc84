// Stand-in for the host's GateDelayCompensation enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum GateDelayCompensation {
        Uncompensated,
        RBWSettled,
        RBWGroupDelay,
        Settled,
        GroupDelay
    }
}
