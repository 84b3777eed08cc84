// Stand-in for the host draw engine's colour value: an ARGB colour convertible to and from System.Drawing.Color.
namespace Xsa.Presentation.BaseColor {
    public struct Color {
        private readonly System.Drawing.Color _value;

        public Color(System.Drawing.Color value) {
            _value = value;
        }
    }
}
