// Stand-in for the host's spurious emission graph: the draw engine graph of a range's traces (or of all
// ranges merged) with its limit line, across the range's start and stop frequencies.
using System;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class SpuriousEmissionGraph : Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter {
        public SpuriousEmissionGraph() : base(4) {
            // The marker readout's first line is the marker's frequency.
            MarkerReadOut.FirstLineText.Unit = "Hz";
        }

        public Agilent.SA.Graph.ChannelPower.ChpAnnotation Annotation { get; } = new Agilent.SA.Graph.ChannelPower.ChpAnnotation();
        public TextDisplay RefOffset { get; } = new TextDisplay("Ref Offst", "dB") { Visible = false };
        public YUnitConversion YUnitConversion { get; set; } = new YUnitConversion();
        public event EventHandler SelectMarkerXChanged;
        public void RaiseSelectMarkerXChanged() { SelectMarkerXChanged?.Invoke(this, EventArgs.Empty); }

        public double StartFrequency { get { return XStart; } set { XStart = value; RequestRedraw(); } }
        public double StopFrequency { get { return XStop; } set { XStop = value; RequestRedraw(); } }

        public void RefreshDisplay(Xsa.Presentation.DrawEngineBase.RefreshType type) { RequestRedraw(); }

        public void RefreshDisplay(Agilent.SA.Graph.DrawEngine.RefreshType type) { RequestRedraw(); }

        /// <summary>The x range shown: { start, stop } in Hz.</summary>
        public double[] StartStopFreq {
            get { return new[] { XStart, XStop }; }
            set { XStart = value[0]; XStop = value[1]; RequestRedraw(); }
        }

        /// <summary>Whether the FFT sweep annotation is shown (kept).</summary>
        public bool ShowFftAnnotation { get; set; }

        /// <summary>Writes the marker readout; called at each paint while the selected marker is on. This graph (and a derived
        /// one that writes none of its own, as the noise figure split graphs) writes the selected marker's name and two lines
        /// at the top right, as the screen formatted them.</summary>
        protected virtual void UpdateMarkerText(System.Drawing.Graphics g) {
            if (!AnnotationOn) return;
            // A delta marker (drawn as Ref, its readout read from its reference) is named "\u0394Mkr".
            string text = (Markers[SelectedMarker - 1].Mode == MarkerMode.Ref ? "\u0394Mkr" : "Mkr") + SelectedMarker;
            foreach (Agilent.SA.Graph.TextDisplay line in new[] { MarkerReadOut.FirstLineText, MarkerReadOut.SecondLineText })
                text += "  " + (line.UseExternalFormat ? line.FormatedString : line.Text);
            using (System.Drawing.Brush b = new System.Drawing.SolidBrush(System.Drawing.Color.White))
                g.DrawString(text, Font, b, Width - 4 - g.MeasureString(text, Font).Width, 2);
        }

        // The reference level written left of the grid ("-130 dBm") widens this graph's margin to stand clear of the plot.
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
            if (GetType() == typeof(SpuriousEmissionGraph))
                Graticule.XMarginLeft = Math.Max(Graticule.XMarginLeft, System.Windows.Forms.TextRenderer.MeasureText(YTopText, Font).Width);
            base.OnPaint(e);
        }

        protected override void OnDrawAfterData(Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs e) {
            base.OnDrawAfterData(e);
            // A marker with DrawVLine (the noise figure graphs' while Marker Compatibility is Off) is a line across the plot at its X.
            System.Drawing.Rectangle r = Graticule.DrawArea;
            foreach (GraphMarker m in Markers)
                if (m.DrawVLine && IsMarkerShown(m) && XStop != XStart && m.X >= Math.Min(XStart, XStop) && m.X <= Math.Max(XStart, XStop))
                    using (System.Drawing.Pen pen = new System.Drawing.Pen(Themes.TextColor)) {
                        float x = r.Left + (float)((m.X - XStart) / (XStop - XStart) * r.Width);
                        e.Graphics.DrawLine(pen, x, r.Top, x, r.Bottom);
                    }
            if (Markers.Count > 0 && SelectedMarker > 0 && SelectedMarker <= Markers.Count && IsMarkerShown(Markers[SelectedMarker - 1]))
                UpdateMarkerText(e.Graphics);
        }

        /// <summary>Takes in the annotation settings changed since the last draw.</summary>
        public void UpdateConfig() { RequestRedraw(); }
    }
}
