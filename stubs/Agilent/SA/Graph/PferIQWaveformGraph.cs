// Stand-in for the host's GMSK phase and frequency error RF envelope graph: the burst's amplitude against time,
// with two lines where the used burst starts and ends.
using System.Drawing;
using System.Windows.Forms;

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

        /// <summary>Sets the graph up for the burst envelope: one trace in watts against seconds.</summary>
        public void ConfigForGmskPfer() {
            NumTraces = 1;
            XUnit = "s";
            YUnit = "W";
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            double span = XStop - XStart;
            if (span <= 0 || DrawPferLineMarker.BurstWidth <= 0) return;
            using (Pen pen = new Pen(Color.Lime)) {
                foreach (double x in new[] { DrawPferLineMarker.BurstStartXValue, DrawPferLineMarker.BurstStartXValue + DrawPferLineMarker.BurstWidth }) {
                    float px = (float)((x - XStart) / span * Width);
                    e.Graphics.DrawLine(pen, px, 0, px, Height);
                }
            }
        }
    }
}
