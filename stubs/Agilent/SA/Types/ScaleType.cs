// Stand-in for the host's ScaleType enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum ScaleType {
        Log,
        Lin,
        Linear,
        dB,
        Percent,
    }
}
