// Stand-in for the host's density colour palettes: the choices the code names.
namespace Agilent.SA.Types {
    public enum RtsaColorPalette {
        Cool,
        Warm,
        Radar,
        Fire,
        Frost,
        Grayscale,
    }
}
