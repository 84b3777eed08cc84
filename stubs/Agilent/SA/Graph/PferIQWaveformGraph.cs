// Stand-in for the host's GMSK phase and frequency error RF envelope graph: the burst's amplitude against time,
// with two lines where the used burst starts and ends. Its trace holds watts and is drawn in dBm on the dBm scale, within
// the grid.
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PferIQWaveformGraph : IQWaveformOrgGraph {
        public PferIQWaveformGraph() {
            ((DisplayBase)this).MarkerReadOut = MarkerReadOut;
            for (int i = 0; i < 12; i++)
                ((DisplayBase)this).Markers.Add(new BasicMarker { Label = (i + 1).ToString(), Mode = MarkerMode.Off });
        }

        public PferLineMarker DrawPferLineMarker { get; } = new PferLineMarker();

        public new double GridXMaxDecades { get; set; }

        /// <summary>Sets the graph up for the burst envelope: one trace in watts against seconds, shown in dBm.</summary>
        public void ConfigForGmskPfer() {
            NumTraces = 1;
            XUnit = "s";
            YUnit = "dBm";
        }

        // The PFER screen gives the graph no capture settings (IF BW, samples) to note under it.
        protected override string Annotation() {
            return string.Empty;
        }

        protected override bool IsTraceShown(int index) {
            return index != 0 && base.IsTraceShown(index);
        }

        protected override void OnDrawAfterData(DrawTraceEventArgs e) {
            base.OnDrawAfterData(e);
            Rectangle r = Graticule.DrawArea;
            double span = XStop - XStart, height = YTop - YBottom;
            if (span <= 0 || height <= 0) return;
            System.Func<double, float> px = x => (float)(r.Left + (x - XStart) / span * r.Width);
            System.Func<double, float> py = y => (float)(r.Top + (YTop - y) / height * r.Height);
            Region clip = e.Graphics.Clip;
            e.Graphics.SetClip(r);
            GraphTrace t = Traces[0];
            if (t.Data != null && t.Data.Length > 1 && base.IsTraceShown(0))
                using (Pen pen = new Pen(Color.Yellow)) {
                    PointF[] points = new PointF[t.Data.Length];
                    for (int i = 0; i < points.Length; i++)
                        points[i] = new PointF(px(t.StartX + i * t.StepX), py(10 * System.Math.Log10(System.Math.Max(t.Data[i], 1e-20)) + 30));
                    e.Graphics.DrawLines(pen, points);
                }
            if (DrawPferLineMarker.BurstWidth > 0)
                using (Pen pen = new Pen(Color.Lime))
                    foreach (double x in new[] { DrawPferLineMarker.BurstStartXValue, DrawPferLineMarker.BurstStartXValue + DrawPferLineMarker.BurstWidth })
                        e.Graphics.DrawLine(pen, px(x), r.Top, px(x), r.Bottom);
            e.Graphics.Clip = clip;
        }
    }
}
