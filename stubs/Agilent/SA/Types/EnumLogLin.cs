// Stand-in for the host's EnumLogLin enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum EnumLogLin {
        Linear,
        Logarithmic,
        LinScale,
        LogScale,
        Log = Logarithmic,
        Lin = Linear,
    }
}
