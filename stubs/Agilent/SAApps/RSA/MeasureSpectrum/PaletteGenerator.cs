// Stand-in for the host's density palette maker: the palette the renderer colours cells with.
namespace Agilent.SAApps.RSA.MeasureSpectrum {
    public class PaletteGenerator {
        public PaletteGenerator() {
            Palette = new ColorPalette(ColorPalette.Cool);
        }

        public ColorPalette Palette { get; set; }
    }
}
