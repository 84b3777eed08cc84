// Stand-in for the host's MkrShapeType enum: the shape of a marker.
namespace Agilent.SA.Graph.DrawEngine {
    public enum MkrShapeType {
        ArrowDown,
        Left,
        Triangle,
        TriangleDown,
        DiamondNotch,
        NoneShape,
        Arrow,
        Auto,
        CornerDown,
        Cross,
        DIAMOND,
        Default,
        Diamond,
        FILLED,
        MkrShapeTriangle,
        MkrShapeType_Triangle,
        NORMAL,
        None,
        Normal,
        Rect,
        Shape,
    }
}
