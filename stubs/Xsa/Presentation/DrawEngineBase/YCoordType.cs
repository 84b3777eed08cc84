// Stand-in for the host draw engine's YCoordType: a drawing setting the graphs are given and keep.
namespace Xsa.Presentation.DrawEngineBase {
    public enum YCoordType {
        YCT_ARS,
        linear,
        BLeft,
        dBm,
        LOG,
        LinearCoord,
        LinearY,
    }
}
