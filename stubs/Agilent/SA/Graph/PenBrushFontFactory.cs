// Stand-in for the host's drawing-object cache: one solid brush or font per colour / face, made on first use and reused.
using System.Collections.Generic;
using System.Drawing;

namespace Agilent.SA.Graph {
    public static class PenBrushFontFactory {
        private static readonly Dictionary<Color, SolidBrush> _brushes = new Dictionary<Color, SolidBrush>();
        private static readonly Dictionary<string, Font> _fonts = new Dictionary<string, Font>();
        private static readonly object _lock = new object();

        public static Pen GetPen(Color color) {
            return new Pen(color);
        }

        public static Brush GetSolidBrush(Color color) {
            lock (_lock) {
                SolidBrush b;
                if (!_brushes.TryGetValue(color, out b)) {
                    b = new SolidBrush(color);
                    _brushes[color] = b;
                }
                return b;
            }
        }

        public static Font GetFont(string family, float size) {
            return GetFont(family, size, FontStyle.Regular);
        }

        public static Font GetFont(string family, float size, FontStyle style) {
            lock (_lock) {
                string key = family + "/" + size + "/" + (int)style;
                Font f;
                if (!_fonts.TryGetValue(key, out f)) {
                    f = new Font(family, size, style);
                    _fonts[key] = f;
                }
                return f;
            }
        }
    }
}
