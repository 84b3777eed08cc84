// Stand-in for the host draw engine's BorderType: a drawing setting the graphs are given and keep.
namespace Xsa.Presentation.DrawEngineBase {
    public enum BorderType {
        NONEBORDER,
        None,
        none,
        NONE,
        inner,
        void_,
        LowerLeft = 900,
        NoBorder = 901,
        OutLine = 902,
        OutlineOnly = 903,
        Raised,
        Insert,
        Standard,
        BorderType_RECT,
        Flat,
    }
}
