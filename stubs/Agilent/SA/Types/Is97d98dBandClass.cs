// Stand-in for the host's IS-97D/98D band classes (the "Is97d98dBandClass" value): 800 MHz (0) and 1900 MHz (1).
namespace Agilent.SA.Types {
    public enum Is97d98dBandClass {
        Band800,
        Band1900
    }
}
