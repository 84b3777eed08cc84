// Stand-in for the host draw engine's MkrShapeType enum: the choices the code names.
namespace Agilent.SA.Graph.DrawEngine {
    public enum MkrShapeType {
        Arrow, Auto, CornerDown, Cross, DIAMOND, Default, Diamond, FILLED, MkrShapeTriangle, MkrShapeType_Triangle, NORMAL, None, Normal, Rect, Shape, Triangle
    }
}
