// Stand-in for the host's OFDMA spectrum graph: a spectrum display (start..stop frequency) whose
// occupied bandwidth is drawn as arrows or a bar around the centre (DrawBarGraph), with the channel
// power and OBW it is given kept for its annotation.
using System;
using System.Drawing;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class OfdmaSpectrumGraph : Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter {
        public OfdmaSpectrumGraph() : base(2) {
            Name = "OfdmaSpectrumGraph";
        }

        /// <summary>The occupied band: its centre X and width ReferenceBw, drawn as a bar or arrows when visible.</summary>
        public class ObwBar {
            public double X { get; set; }
            public double ReferenceBw { get; set; }
            public bool Visible { get; set; }
            public bool BarVisible { get; set; }
            public bool ArrowVisible { get; set; }
            public object ValueText { get; } = new SimpleTextDisplay("OBW");
        }

        public ObwBar DrawBarGraph { get; } = new ObwBar();
        public double Chp { get; set; }
        public double Obw { get; set; }
        public double Attenuation { get; set; }
        public ScaleType XScale { get; set; }
        public ScaleType YScale { get; set; }
        public double StartFreq { get { return XStart; } set { XStart = value; RequestRedraw(); } }
        public double StopFreq { get { return XStop; } set { XStop = value; RequestRedraw(); } }

        protected override void OnDrawAfterData(DrawTraceEventArgs e) {
            base.OnDrawAfterData(e);
            Rectangle r = Graticule.DrawArea;
            double span = XStop - XStart;
            if (!DrawBarGraph.Visible || span <= 0 || r.Width < 1) return;
            float lo = (float)(r.Left + (DrawBarGraph.X - DrawBarGraph.ReferenceBw / 2 - XStart) / span * r.Width);
            float hi = (float)(r.Left + (DrawBarGraph.X + DrawBarGraph.ReferenceBw / 2 - XStart) / span * r.Width);
            using (Pen p = new Pen(Color.LimeGreen, 2)) {
                if (DrawBarGraph.BarVisible) e.Graphics.DrawRectangle(p, lo, r.Top + r.Height / 3, Math.Max(1, hi - lo), r.Height * 2 / 3);
                if (DrawBarGraph.ArrowVisible) e.Graphics.DrawLine(p, lo, r.Top + r.Height / 4, hi, r.Top + r.Height / 4);
            }
        }
    }
}
