// Stand-in for the engine's YRefPosition: the y reference positions of a graph (values as AxisEdgePositionNorm).
namespace Agilent.SA.Measurements {
    public enum YRefPosition {
        Top,
        Center,
        Bottom,
        Middle = Center,
        ReferenceAtBottom,
        ReferenceAtCenter,
        ReferenceAtTop,
        BOTTOM,
        CENTER,
        TOP,
        Centre = Center,
        center = 900,
        top = 901,
    }
}
