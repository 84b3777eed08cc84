// Stand-in for the host's FpowRbwMode enum: the fast power measurement's resolution bandwidth mode.
namespace Agilent.SA.Measurements.Acpr {
    public enum FpowRbwMode {
        Auto,
        Manual,
    }
}
