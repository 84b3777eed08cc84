// Stand-in for the host's status annotation of a swept graph: the X axis texts (start or center,
// stop or span, RBW, VBW, sweep time, frequency offset), drawn under the graticule.
using System.Collections.Generic;
using System.Drawing;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Graph {
    public class StatusDisplay {
        public class XAxisStatus {
            public bool UseCenterFreq { get; set; }
            public TextDisplay X1 { get; } = new TextDisplay("Start ", "Hz");
            public TextDisplay X2 { get; } = new TextDisplay("Stop ", "Hz");
            public TextDisplay Rbw { get; } = new TextDisplay("#Res BW ", "Hz");
            public TextDisplay Vbw { get; } = new TextDisplay("VBW ", "Hz");
            public TextDisplay SweepTime { get; } = new TextDisplay("Sweep ", "s");
            public TextDisplay FreqOffset { get; } = new TextDisplay("Freq Offset ", "Hz");
            public int NumPoints { get; set; }
        }

        public StatusDisplay(CoordMap coordinate) {
            Coordinate = coordinate;
        }

        public CoordMap Coordinate { get; private set; }
        public XAxisStatus XAxis { get; } = new XAxisStatus();

        /// <summary>True when the X texts show center and span rather than start and stop.</summary>
        public bool UseCF { get { return XAxis.UseCenterFreq; } set { XAxis.UseCenterFreq = value; } }

        /// <summary>The fonts of the texts' names and values (the default font when null).</summary>
        public Font TitleFont { get; set; }
        public Font ValueFont { get; set; }

        /// <summary>Takes the first X text (start or center) and the second (stop or span).</summary>
        public void UpdateX(double first, double second) {
            XAxis.X1.Name = UseCF ? "Center " : "Start ";
            XAxis.X2.Name = UseCF ? "Span " : "Stop ";
            XAxis.X1.Value = first;
            XAxis.X2.Value = second;
            // A graph given no frequencies runs in time (zero span): its x axis reads seconds.
            if (Coordinate != null && Coordinate.Owner != null)
                Coordinate.Owner.XUnit = first == 0 && second == 0 ? "s" : "Hz";
        }

        /// <summary>Draws the texts in the bottom margin, under the axis labels: the X texts on the first line, the rest on the
        /// second; the margin grows to hold them. Frequencies and times are written with their prefix, each after its name.</summary>
        public void Draw(System.Drawing.Graphics g, Graticule graticule, int width, int height, bool annotationOn) {
            if (!annotationOn)
                return;
            using (Font font = ValueFont != null ? (Font)ValueFont.Clone() : new Font("Arial", 8))
            using (Brush brush = new SolidBrush(Color.White)) {
                List<TextDisplay> line2 = new List<TextDisplay> { XAxis.Rbw, XAxis.Vbw, XAxis.SweepTime, XAxis.FreqOffset };
                int margin = SystemFonts.DefaultFont.Height + 2 * font.Height + 8;
                if (graticule != null && graticule.YMarginBottom < margin)
                    graticule.YMarginBottom = margin;
                float y = height - 2 * font.Height - 2;
                // A graph given no frequencies (a time axis) shows no start and stop or center and span.
                if (XAxis.X1.Value != 0 || XAxis.X2.Value != 0) {
                    g.DrawString(Text(XAxis.X1), font, brush, 2, y);
                    g.DrawString(Text(XAxis.X2), font, brush, width / 2, y);
                }
                float x = 2;
                foreach (TextDisplay t in line2) {
                    if (!t.Visible)
                        continue;
                    g.DrawString(Text(t), font, brush, x, y + font.Height);
                    x += width / 4;
                }
            }
        }

        private static string Text(TextDisplay t) {
            string name = string.IsNullOrEmpty(t.Name) || t.Name.EndsWith(" ") ? t.Name ?? string.Empty : t.Name + " ";
            if (t.UseExternalFormat || double.IsNaN(t.Value) || (t.Unit != "Hz" && t.Unit != "s"))
                return t.Text.StartsWith(name) || t.Name == null ? t.Text : name + t.Text.Substring(t.Name.Length);
            return name + Keysight.SA.Data.UnitFormat.Format(t.Value, t.Unit);
        }
    }
}
