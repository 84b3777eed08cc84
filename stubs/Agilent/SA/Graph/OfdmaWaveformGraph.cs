// Stand-in for the host's OFDMA waveform (power vs time) graph: a time display with the start and
// stop time texts under it and two bands drawn over the trace, the frame part (downlink or uplink)
// and the zone analysed (FocusedFrameBars, FocusedZoneBars).
using System.Drawing;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class OfdmaWaveformGraph : Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter {
        public OfdmaWaveformGraph() : base(2) {
            Name = "OfdmaWaveformGraph";
        }

        /// <summary>A band over the time axis, from XStart to XStop.</summary>
        public class Bars {
            public double XStart { get; set; }
            public double XStop { get; set; }
        }

        public Bars FocusedFrameBars { get; } = new Bars();
        public Bars FocusedZoneBars { get; } = new Bars();
        /// <summary>A text under the graph's x axis (its start or stop time).</summary>
        public class Annot {
            public string Text { get; set; } = string.Empty;
            public bool Visible { get; set; }
        }

        public Annot XLeftAnnot { get; } = new Annot();
        public Annot XRightAnnot { get; } = new Annot();

        protected override void OnDrawAfterData(DrawTraceEventArgs e) {
            base.OnDrawAfterData(e);
            Rectangle r = Graticule.DrawArea;
            double span = XStop - XStart;
            if (span <= 0 || r.Width < 1) return;
            int row = 0;
            foreach (Bars b in new[] { FocusedFrameBars, FocusedZoneBars }) {
                float lo = (float)(r.Left + (b.XStart - XStart) / span * r.Width);
                float hi = (float)(r.Left + (b.XStop - XStart) / span * r.Width);
                using (Pen p = new Pen(row == 0 ? Color.Cyan : Color.Yellow, 3))
                    if (hi > lo) e.Graphics.DrawLine(p, lo, r.Top + 4 + 6 * row, hi, r.Top + 4 + 6 * row);
                row++;
            }
            using (Brush b = new SolidBrush(Color.White)) {
                if (XLeftAnnot.Visible) e.Graphics.DrawString(XLeftAnnot.Text, Font, b, r.Left, r.Bottom + 2);
                if (XRightAnnot.Visible) e.Graphics.DrawString(XRightAnnot.Text, Font, b, r.Right - e.Graphics.MeasureString(XRightAnnot.Text, Font).Width, r.Bottom + 2);
            }
        }
    }
}
