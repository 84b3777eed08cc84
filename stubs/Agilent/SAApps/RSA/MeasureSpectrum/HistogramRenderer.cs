// Stand-in for the host's real-time density renderer: draws the density result (hits per frequency and level cell) into the graticule, each cell in the palette's colour for its share of the hits.
using System;
using System.Drawing;

namespace Agilent.SAApps.RSA.MeasureSpectrum {
    public class HistogramRenderer : IDisposable {
        public HistogramRenderer() {
            PaletteGenerator = new PaletteGenerator();
        }

        public PaletteGenerator PaletteGenerator { get; private set; }

        /// <summary>Draws on the next paint even when the result has not changed.</summary>
        public bool ForcePaint { get; set; }
        public RtsaResults ResultData { get; set; }
        public long ResultEditionOverride { get; set; }

        /// <summary>The edition last drawn.</summary>
        public long DrawnEdition { get; private set; }

        public void DrawHistogram(Graphics g, Rectangle area) {
            RtsaResults results = ResultData;
            if (results == null || results.Density == null || area.Width < 1 || area.Height < 1)
                return;
            float[,] density = results.Density;
            int cols = density.GetLength(0), rows = density.GetLength(1);
            float max = 0;
            foreach (float v in density)
                max = Math.Max(max, v);
            if (max <= 0)
                return;
            Color[] colors = PaletteGenerator.Palette.Colors;
            for (int c = 0; c < cols; c++) {
                for (int r = 0; r < rows; r++) {
                    float v = density[c, r];
                    if (v <= 0)
                        continue;
                    int index = Math.Min(colors.Length - 1, (int)(v / max * (colors.Length - 1)));
                    using (Brush b = new SolidBrush(colors[index])) {
                        int x0 = area.Left + area.Width * c / cols, x1 = area.Left + area.Width * (c + 1) / cols;
                        int y0 = area.Top + area.Height * (rows - 1 - r) / rows, y1 = area.Top + area.Height * (rows - r) / rows;
                        g.FillRectangle(b, x0, y0, Math.Max(1, x1 - x0), Math.Max(1, y1 - y0));
                    }
                }
            }
            DrawnEdition = ResultEditionOverride;
            ForcePaint = false;
        }

        public void Dispose() {
            ResultData = null;
        }
    }
}
