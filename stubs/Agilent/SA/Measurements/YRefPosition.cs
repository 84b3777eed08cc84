// Stand-in for the engine's YRefPosition: the y reference positions of a graph (values as AxisEdgePositionNorm; the other spellings the panels use are aliases).
namespace Agilent.SA.Measurements {
    public enum YRefPosition {
        Top, Center, Bottom, Middle = Center,
        TOP = Top, CENTER = Center, BOTTOM = Bottom, Centre = Center,
    }
}
