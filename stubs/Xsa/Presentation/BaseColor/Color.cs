// Stand-in for the host draw engine's colour value: an ARGB colour, converted from and to System.Drawing.Color.
namespace Xsa.Presentation.BaseColor {
    public struct Color {
        public int Argb;

        public static implicit operator Color(System.Drawing.Color c) { return new Color { Argb = c.ToArgb() }; }

        public static explicit operator System.Drawing.Color(Color c) { return System.Drawing.Color.FromArgb(c.Argb); }
    }
}
