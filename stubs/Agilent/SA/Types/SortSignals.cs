// Stand-in for the host's SortSignals enum: the choices the signal list sort panel names.
namespace Agilent.SA.Types {
    public enum SortSignals {
        ByFreq,
        ByDetAmptd,
        ByDetDelta,
        ByTime,
    }
}
