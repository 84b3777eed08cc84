// Stand-in for the host's power step graphs' common part: a draw engine graph with its title and annotation items
// (IF BW, filter, samples, time per sample, chip rate, RRC filter), each shown or hidden and drawn under the graph's title,
// on as many lines as the graph's width needs, and the selected marker's readout at the top right of the grid.
using System.Drawing;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PconGraph : Xsa.Presentation.DrawEngineBase.DrawEngineGraph {
        public PconGraph() : base(3) {
            XUnit = "s";
        }

        public TextDisplay TitleText { get; } = new TextDisplay("", "");
        public TextDisplay IFBWTextProp { get; } = new TextDisplay("IF BW ", "Hz");
        public TextDisplay IFFilterTypeTextProp { get; } = new TextDisplay("IF Filter ", "") { UseExternalFormat = true };
        public TextDisplay NumOfSamplesTextProp { get; } = new TextDisplay("Samples ", "") { FormatType = "N0" };
        public TextDisplay TimePerSampleTextProp { get; } = new TextDisplay("Time/Sample ", "s") { FormatType = "G4" };
        public TextDisplay ChipRateTextProp { get; } = new TextDisplay("Chip Rate ", "Hz") { FormatType = "G6" };
        public TextDisplay RRCFilterTextProp { get; } = new TextDisplay("", "") { UseExternalFormat = true };

        public double ChipRateText { get; set; }
        public string RRCFilterText { get; set; }

        /// <summary>The items drawn under the title, in order; a derived graph adds its own.</summary>
        protected virtual TextDisplay[] AnnotationItems() {
            IFBWTextProp.Value = IFBWText;
            IFFilterTypeTextProp.FormatedString = IFFilterTypeText;
            NumOfSamplesTextProp.Value = NumOfSamplesText;
            TimePerSampleTextProp.Value = TimePerSampleText;
            ChipRateTextProp.Value = ChipRateText;
            RRCFilterTextProp.FormatedString = RRCFilterText;
            return new[] { TitleText, IFBWTextProp, IFFilterTypeTextProp, NumOfSamplesTextProp, TimePerSampleTextProp, ChipRateTextProp, RRCFilterTextProp };
        }

        // The items run on from the left, a new line where the next would pass the right edge; the grid starts under the last line.
        protected override void OnDrawAfterData(DrawTraceEventArgs e) {
            float x = 4, y = 2, line = e.Graphics.MeasureString("Ag", Font).Height;
            using (Brush brush = new SolidBrush(Color.White))
                foreach (TextDisplay item in AnnotationItems()) {
                    if (!item.Visible || string.IsNullOrEmpty(item == TitleText ? item.Name : item.Text)) continue;
                    string text = item == TitleText ? item.Name : item.Text;
                    float width = e.Graphics.MeasureString(text, Font).Width;
                    if (x > 4 && x + width > Width) { x = 4; y += line; }
                    e.Graphics.DrawString(text, Font, brush, x, y);
                    x += width + 8;
                }
            int top = System.Math.Max(20, (int)(y + line + 2));
            if (Graticule.YMarginTop != top) { Graticule.YMarginTop = top; Invalidate(); }
            // The selected marker's readout as the screen writes it (its time, then its value and the unit it gives), at
            // the top right of the grid while that marker is on.
            int k = SelectedMarker - 1;
            if (k < 0 || k >= Markers.Count || Markers[k].Mode == Agilent.SA.Graph.MarkerMode.Off) return;
            string readout = "Mkr" + (k + 1) + " " + Keysight.SA.Data.UnitFormat.Format(MarkerReadOut.FirstLineText.Value, "s") + "  " + MarkerReadOut.SecondLineText.Text;
            Rectangle r = Graticule.DrawArea;
            using (Brush brush = new SolidBrush(Color.White))
                e.Graphics.DrawString(readout, Font, brush, r.Right - e.Graphics.MeasureString(readout, Font).Width - 4, r.Top + 2);
        }
    }
}
