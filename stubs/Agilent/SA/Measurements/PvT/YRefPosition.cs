// Stand-in for the host's YRefPosition: where the reference level sits on the y axis.
namespace Agilent.SA.Measurements.PvT {
    public enum YRefPosition {
        TOP, CENTER, BOTTOM,
        Top = TOP, Center = CENTER, Centre = CENTER, Bottom = BOTTOM,
    }
}
