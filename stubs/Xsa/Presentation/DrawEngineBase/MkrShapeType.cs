// Stand-in for the host draw engine's MkrShapeType: a drawing setting the graphs are given and keep.
namespace Xsa.Presentation.DrawEngineBase {
    public enum MkrShapeType {
        MAS_BOX,
        FlagShapeInverted,
        Dot,
        Star,
        XDOWN,
        Custom,
        Downward,
        None,
        ShapeInvertedTriangle,
        UpTriangle,
        X,
        diamond,
        triangle,
        LargeCross,
        FlagMarker = 900,
        MkrShapeNone = 901,
        MkrShapeNormal = 902,
        MkrType_RightLeftArrow,
        Cross,
        Triangle,
        CornerTriangle,
    }
}
