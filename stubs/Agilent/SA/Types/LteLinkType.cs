// Stand-in for the host's LteLinkType enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum LteLinkType {
        Uplink,
        Down,
        FDD,
        LteAdv,
        TDD,
        Downlink = Down,
        UL = Uplink,
    }
}
