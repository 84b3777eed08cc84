// Stand-in for the host's XRefPosition: where the time reference sits on the x axis.
namespace Agilent.SA.Measurements.PvT {
    public enum XRefPosition {
        LEFT, CENTER, RIGHT,
        Left = LEFT, Center = CENTER, Ctr = CENTER, Right = RIGHT,
    }
}
