// Stand-in for the host's colour helper: a colour with its saturation (hue, saturation, lightness)
// replaced.
using System;
using System.Drawing;

namespace Agilent.SA.Graph {
    public static class RGBHSL {
        public static Color ModifySaturation(Color color, double saturation) {
            double h = color.GetHue() / 360.0, l = color.GetBrightness();
            double s = Math.Max(0, Math.Min(1, saturation));
            double q = l < 0.5 ? l * (1 + s) : l + s - l * s, p = 2 * l - q;
            return Color.FromArgb(color.A, Channel(p, q, h + 1.0 / 3), Channel(p, q, h), Channel(p, q, h - 1.0 / 3));
        }

        private static int Channel(double p, double q, double t) {
            if (t < 0) t += 1;
            if (t > 1) t -= 1;
            double v = t < 1.0 / 6 ? p + (q - p) * 6 * t : t < 0.5 ? q : t < 2.0 / 3 ? p + (q - p) * (2.0 / 3 - t) * 6 : p;
            return (int)Math.Round(Math.Max(0, Math.Min(1, v)) * 255);
        }
    }
}
