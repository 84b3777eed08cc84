// Stand-in for the host's WLAN guard intervals: the choices the code names.
namespace Agilent.SA.Measurements {
    public enum WLANGuardInterval {
        Auto,
        Quarter,
        Eighth,
        Sixteenth,
        SigSymbols,
        Other,
    }
}
