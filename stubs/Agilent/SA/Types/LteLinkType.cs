// Stand-in for the host's LteLinkType enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum LteLinkType {
        Uplink,
        Down,
        FDD,
        LteAdv,
        TDD,
        StandAlone,
        Downlink = Down,
        UL = Uplink,
        DL = Down,
        Dl = Down,
        LteDownlink = Down,
        LteUplink = Uplink,
        ReverseLink = Uplink,
    }
}
