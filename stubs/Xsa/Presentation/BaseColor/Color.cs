// Stand-in for the host draw engine's colour value: MeasPresentation only hands arrays of it on (a user palette).
namespace Xsa.Presentation.BaseColor {
    public struct Color {
    }
}
