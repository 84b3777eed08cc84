// Stand-in for the host's density palette: a run of colours from the fewest hits to the most.
using System.Drawing;

namespace Agilent.SAApps.RSA.MeasureSpectrum {
    public class ColorPalette {
        public static readonly Color[] Cool = { Color.Navy, Color.Blue, Color.DeepSkyBlue, Color.Cyan, Color.LimeGreen, Color.Yellow, Color.Orange, Color.Red, Color.White };

        public ColorPalette(Color[] colors) {
            Colors = colors;
        }

        public Color[] Colors { get; private set; }
    }
}
