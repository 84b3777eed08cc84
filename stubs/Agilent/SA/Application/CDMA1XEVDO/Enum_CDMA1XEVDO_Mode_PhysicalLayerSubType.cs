// Stand-in for the host's 1xEV-DO mode settings: the physical layer subtypes.
namespace Agilent.SA.Application.CDMA1XEVDO {
    public enum Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType {
        _0_1,
        _2,
        _3_NFM,
        Traffic2,
        FTAP,
        Rev_0,
    }
}
