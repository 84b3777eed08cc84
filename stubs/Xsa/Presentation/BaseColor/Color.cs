// Stand-in for the host draw engine's colour value: an ARGB colour convertible to and from System.Drawing.Color.
namespace Xsa.Presentation.BaseColor {
    public struct Color {
        private readonly System.Drawing.Color _value;

        public Color(System.Drawing.Color value) {
            _value = value;
        }

        public static implicit operator System.Drawing.Color(Color c) {
            return c._value;
        }

        public static implicit operator Color(System.Drawing.Color c) {
            return new Color(c);
        }
    }
}
