// Stand-in for the host draw engine's PointDrawType: a drawing setting the graphs are given and keep.
namespace Xsa.Presentation.DrawEngineBase {
    public enum PointDrawType {
        PNT_BOXTYPE,
        PointLine,
        Thin,
        FILL,
        RectPoints,
    }
}
