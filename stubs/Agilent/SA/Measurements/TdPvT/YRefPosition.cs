// Stand-in for the engine's y reference positions of the TD-SCDMA power vs time envelope: the division, counted from the top, that holds the reference level.
namespace Agilent.SA.Measurements.TdPvT {
    public enum YRefPosition {
        Top = 0,
        Center = 5,
        Bottom = 10,
    }
}
