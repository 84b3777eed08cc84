// Stand-in for the host's WLAN 802.11ax unused tone error graph: the symbol graph with one bar a resource unit,
// each bar drawn from the X its centre is set to and its width, to the height of its value, with its limit line.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanAXUnusedToneErrorGraph : IqErrorVsSymbolGraph {
        public UnusedToneErrorBarList Bars { get; } = new UnusedToneErrorBarList();

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            double spanX = StopX - StartX, spanY = YRange;
            if (spanX <= 0 || spanY <= 0)
                return;
            Rectangle r = ClientRectangle;
            foreach (UnusedToneErrorBar bar in Bars.Items) {
                if (!bar.Visible)
                    continue;
                float x0 = (float)(r.Left + (bar.X - bar.ReferenceBw / 2 - StartX) / spanX * r.Width);
                float w = (float)(bar.ReferenceBw / spanX * r.Width);
                float y = (float)(r.Bottom - (bar.Value - YMin) / spanY * r.Height);
                e.Graphics.FillRectangle(Brushes.Yellow, x0, y, System.Math.Max(1, w), r.Bottom - y);
                if (bar.LimitEnable) {
                    float yl = (float)(r.Bottom - (bar.LimitValue - YMin) / spanY * r.Height);
                    e.Graphics.DrawLine(Pens.Red, x0, yl, x0 + w, yl);
                }
            }
        }
    }

    /// <summary>One resource unit's bar.</summary>
    public class UnusedToneErrorBar {
        public double X { get; set; }
        public double ReferenceBw { get; set; }
        public double ArrowMarginPercent { get; set; }
        public bool LimitEnable { get; set; }
        public double LimitValue { get; set; }
        public bool Visible { get; set; }
        public double Value { get; set; }
        public TextDisplay ValueText { get; } = new TextDisplay("", "");
    }

    /// <summary>The graph's bars: as many as Count is set to, their values set by UpdateBars.</summary>
    public class UnusedToneErrorBarList {
        private readonly List<UnusedToneErrorBar> _bars = new List<UnusedToneErrorBar>();

        public IEnumerable<UnusedToneErrorBar> Items { get { return _bars; } }

        public int Count {
            get { return _bars.Count; }
            set {
                while (_bars.Count < value) _bars.Add(new UnusedToneErrorBar());
                if (_bars.Count > value) _bars.RemoveRange(value, _bars.Count - value);
            }
        }

        public UnusedToneErrorBar this[int index] { get { return _bars[index]; } }

        public void UpdateBars(double[] values) {
            Count = System.Math.Max(Count, values.Length);
            for (int i = 0; i < values.Length; i++)
                _bars[i].Value = values[i];
        }
    }
}
