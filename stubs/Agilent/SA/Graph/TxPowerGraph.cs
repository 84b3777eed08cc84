// Stand-in for the host's transmit power RF envelope graph: the time-domain waveform graph with the
// envelope and its max and min hold traces, the threshold line, and the burst's bar (its power across
// its width about its middle), with the sweep time and the sample count in the annotation.
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class TxPowerGraph : IQWaveformOrgGraph {
        /// <summary>The burst's bar: its power (dBm) from its middle less half its width to its middle plus half (seconds).</summary>
        public class BurstBar {
            public bool Visible { get; set; }
            public bool BarVisible { get; set; }
            public double BurstPower { get; set; }
            public double BurstMiddleX { get; set; }
            public double BurstWidth { get; set; }
            public int DrawAreaLeft_Pix { get; set; }
            public int DrawAreaRight_Pix { get; set; }
        }

        public BurstBar BarGraph { get; } = new BurstBar();
        public TextDisplay IFBWLabel { get; } = new TextDisplay("IF BW ", "Hz");
        public double BurstMiddleX { get { return BarGraph.BurstMiddleX; } set { BarGraph.BurstMiddleX = value; } }
        public double BurstPower { get { return BarGraph.BurstPower; } set { BarGraph.BurstPower = value; } }
        public double BurstWidth { get { return BarGraph.BurstWidth; } set { BarGraph.BurstWidth = value; } }
        public double NumOfSampleText { get; set; }
        public double SweepTimeText { get; set; }
        public double StartTime { get { return StartX; } set { StartX = value; } }
        public double StopTime { get { return StopX; } set { StopX = value; } }
        public double YRefLevelTop { get; set; }
        public double YRefLevelBottom { get; set; }
        /// <summary>The reference level offset (dB) the Y axis is shown with.</summary>
        public double RefOffset { get; set; }

        protected override string Annotation() {
            return string.Format(CultureInfo.InvariantCulture, "{0}{1} Hz  Sweep {2} s  Samples {3}",
                IFBWLabel.Visible ? "IF BW " : "", IFBWText, SweepTimeText, NumOfSampleText);
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            Rectangle r = Graticule.DrawArea;
            if (!BarGraph.Visible || !BarGraph.BarVisible || XStop == XStart || YTop == YBottom)
                return;
            float x0 = (float)(r.Left + (BarGraph.BurstMiddleX - BarGraph.BurstWidth / 2 - XStart) / (XStop - XStart) * r.Width);
            float x1 = (float)(r.Left + (BarGraph.BurstMiddleX + BarGraph.BurstWidth / 2 - XStart) / (XStop - XStart) * r.Width);
            float y = (float)(r.Top + (YTop - BarGraph.BurstPower) / (YTop - YBottom) * r.Height);
            using (Pen p = new Pen(Color.Cyan, 3))
                e.Graphics.DrawLine(p, x0, y, x1, y);
        }
    }
}
