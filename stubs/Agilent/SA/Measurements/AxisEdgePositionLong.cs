// Stand-in for the engine's reference positions of an axis.
namespace Agilent.SA.Measurements {
    public enum AxisEdgePositionLong {
        Left,
        Center,
        Right
    }
}
