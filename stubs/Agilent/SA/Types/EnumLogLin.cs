// Stand-in for the host's EnumLogLin enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum EnumLogLin {
        Linear,
        Logarithmic,
        Log = Logarithmic,
        Lin = Linear,
        LinScale = Linear,
        LogScale = Logarithmic,
    }
}
