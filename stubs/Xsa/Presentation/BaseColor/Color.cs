// Stand-in for the host draw engine's colour value: an ARGB colour that MeasPresentation hands on (a user palette) or sets on a graph, where it becomes a System.Drawing.Color.
namespace Xsa.Presentation.BaseColor {
    public struct Color : IColor {
        private readonly int _argb;

        private Color(int argb) {
            _argb = argb;
        }

        public Color(System.Drawing.Color color) : this(color.ToArgb()) {
        }

        public Color(int red, int green, int blue) : this(System.Drawing.Color.FromArgb(red, green, blue).ToArgb()) {
        }

        public static Color White { get { return FromArgb(255, 255, 255); } }
        public static Color Black { get { return FromArgb(0, 0, 0); } }
        public static Color Gray { get { return FromArgb(128, 128, 128); } }
        public static Color Lime { get { return FromArgb(0, 255, 0); } }
        public static Color Red { get { return FromArgb(255, 0, 0); } }
        public static Color Yellow { get { return FromArgb(255, 255, 0); } }

        public static Color FromArgb(int red, int green, int blue) {
            return new Color(System.Drawing.Color.FromArgb(red, green, blue).ToArgb());
        }

        public static implicit operator Color(System.Drawing.Color c) {
            return new Color(c.ToArgb());
        }

        public static implicit operator System.Drawing.Color(Color c) {
            return System.Drawing.Color.FromArgb(c._argb);
        }
        public int Argb { get { return _argb; } }
    }
}
