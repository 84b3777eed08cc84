// Stand-in for the host draw engine's colour value: an ARGB colour, converted from and to System.Drawing.Color.
namespace Xsa.Presentation.BaseColor {
    public struct Color {
        private readonly int _argb;

        private Color(int argb) {
            _argb = argb;
        }

        public static explicit operator Color(System.Drawing.Color c) {
            return new Color(c.ToArgb());
        }

        public static implicit operator System.Drawing.Color(Color c) {
            return System.Drawing.Color.FromArgb(c._argb);
        }
    }
}
