// Stand-in for the host's TraceMathMode enum: the choices the code names.
namespace Agilent.SA.InstInterfaces {
    public enum TraceMathMode {
        Off,
        OpMinusOp,
        OpPlusOp,
        OpPlusOffsetLog,
        OpMinusOpLog
    }
}
