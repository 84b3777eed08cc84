// Stand-in for the host draw engine's NumberType: a drawing setting the graphs are given and keep.
namespace Xsa.Presentation.DrawEngineBase {
    public enum NumberType {
        NUMBER_INT,
        Auto,
        Sci,
        Custom,
        HORZ,
        Time,
    }
}
