// Stand-in for the engine's AxisEdgePositionNorm: the reference positions of a y axis.
namespace Agilent.SA.Measurements {
    public enum AxisEdgePositionNorm {
        Top, Center, Bottom
    }
}
