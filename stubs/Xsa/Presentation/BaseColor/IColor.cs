// Stand-in for the host draw engine's colour interface: what a draw engine colour value is seen as.
namespace Xsa.Presentation.BaseColor {
    public interface IColor {
    }
}
