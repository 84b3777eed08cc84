// Stand-in for the host's FullAdaptiveOff enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum FullAdaptiveOff {
        Off,
        Full,
        Adaptive
    }
}
