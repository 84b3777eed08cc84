// Stand-in for the base draw engine's refresh request kinds; every kind repaints the whole display here.
namespace Xsa.Presentation.DrawEngineBase {
    public enum RefreshType {
        DrawAfterBkgd,
        Graphics,
        Immediate,
        Normal,
        TraceCurrent,
        Overlay,
    }
}
