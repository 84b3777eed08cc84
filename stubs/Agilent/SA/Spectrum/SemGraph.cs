// Stand-in for the host's spectrum emission mask graph: the draw engine graph of the SEM trace across the
// set start and stop frequencies, with the annotation, reference offset and dirty marker the screen sets.
using Agilent.SA.Graph;
using Agilent.SA.Graph.ChannelPower;

namespace Agilent.SA.Spectrum {
    [System.ComponentModel.DesignerCategory("")]
    public class SemGraph : Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter {
        public SemGraph() : base(6) {
            HDisplayLines.Add(LimitReferenceLine_VideoApps);
        }

        /// <summary>The limit reference line of the video screens, drawn while it is on.</summary>
        public HorizDisplayLine LimitReferenceLine_VideoApps { get; } = new HorizDisplayLine("Limit Ref");
        public bool IsLimitReferenceLineOn {
            get { return LimitReferenceLine_VideoApps.Visible; }
            set { LimitReferenceLine_VideoApps.Visible = value; RequestRedraw(); }
        }
        public bool IsCVOApps { get; set; }

        public ChpAnnotation Annotation { get; } = new ChpAnnotation();
        public TextDisplay RefOffset { get; } = new TextDisplay("Ref Offst", "dB") { Visible = false };
        public YUnitConversion YUnitConversion { get; set; } = new YUnitConversion();

        public double Rbw { get; set; }
        public double Vbw { get; set; }
        public double SweepTime { get; set; }
        public ScaleType XScale { get { return XScaleType; } set { XScaleType = value; } }
        public ScaleType YScale { get { return YScaleType; } set { YScaleType = value; } }

        public double StartFreq { get { return XStart; } set { XStart = value; RequestRedraw(); } }
        public double StopFreq { get { return XStop; } set { XStop = value; RequestRedraw(); } }

        public void RefreshDisplay(Xsa.Presentation.DrawEngineBase.RefreshType type) { RequestRedraw(); }

        public void RefreshDisplay(Agilent.SA.Graph.DrawEngine.RefreshType type) { RequestRedraw(); }

        /// <summary>The number of trace points (kept).</summary>
        public int NumPoints { get; set; }

        /// <summary>Takes in the annotation settings changed since the last draw.</summary>
        public void UpdateConfig() { RequestRedraw(); }
        public bool TitleTextVisible { get; set; }

        // The selected marker's readout at the top right of the grid, while a marker is on: its frequency and the level
        // its handler wrote.
        protected override void OnDrawAfterData(Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs e) {
            base.OnDrawAfterData(e);
            if (!AnnotationOn || !Markers.Exists(m => m.Mode != MarkerMode.Off)) return;
            string readout = "Mkr" + SelectedMarker + " " + Keysight.SA.Data.UnitFormat.Format(MarkerReadOut.FirstLineText.Value, "Hz") + " " + MarkerReadOut.SecondLineText.FormatedString;
            System.Drawing.Rectangle r = Graticule.DrawArea;
            using (System.Drawing.Brush b = new System.Drawing.SolidBrush(System.Drawing.Color.White))
                e.Graphics.DrawString(readout, Font, b, System.Math.Max(0, r.Right - e.Graphics.MeasureString(readout, Font).Width), 2);
        }
    }
}
