// Stand-in for the host's LteLinkType enum: the choices the code names. Mono names a value that has several names (ToString)
// by the one its binary search over the names (by value, in the order written) finds, here the third: Uplink and Downlink.
namespace Agilent.SA.Types {
    public enum LteLinkType {
        UL,
        LteUplink = UL,
        Uplink = UL,
        ReverseLink = UL,
        Dl,
        DL = Dl,
        Downlink = Dl,
        Down = Dl,
        LteDownlink = Dl,
        FDD,
        LteAdv,
        TDD,
        StandAlone,
    }
}
