// Stand-in for the host draw engine's XCoordType: a drawing setting the graphs are given and keep.
namespace Xsa.Presentation.DrawEngineBase {
    public enum XCoordType {
        XCT_REALVAL,
        linear,
        BLeft,
        Log,
        LINEAR,
        LinearCoord,
        LinearX,
    }
}
