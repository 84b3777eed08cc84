// Stand-in for the host draw engine's ShapeDrawType: a drawing setting the graphs are given and keep.
namespace Xsa.Presentation.DrawEngineBase {
    public enum ShapeDrawType {
        SHP_BOX,
        ShapeFill,
        ShpFilledCircle,
        Bracket,
        Disk,
        DIAMOND,
        none,
        DrawSquareShape,
        Rectangle = 900,
        ShapeCircle = 901,
        ShapeDot = 902,
        Triangle = 903,
        UserDraw,
        Circle,
        Circles,
        Custom,
        Plus,
        SolidCircle,
        Square10Solid,
        Star,
        circle,
        ShapeType_CrossHair,
    }
}
