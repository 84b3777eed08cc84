// Stand-in for the engine's YRefPosition: the y reference positions of a graph (values as AxisEdgePositionNorm).
namespace Agilent.SA.Measurements {
    public enum YRefPosition {
        Top,
        Center,
        Bottom,
        ReferenceAtBottom,
        ReferenceAtCenter,
        ReferenceAtTop,
        BOTTOM,
        CENTER,
        TOP,
        MID,
        MIN,
        center = 900,
        top = 901,
        Lower,
        Upper,
        YRefPosition_TOP,
        YRefPosition_CENTER,
        YRefPosition_BOTTOM,
        Middle = Center,
        Centre = Center,
        CenterLine = Center,
        MIDDLE_LINE = Center,
        BOTTOM_LINE = Bottom,
        TOP_LINE = Top,
    }
}
