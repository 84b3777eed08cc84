// Stand-in for the host's frequency scan spectrum graph: the draw engine graph with the scan's traces
// across frequency, the marker readout, and a mark at each signal of the signal list annotation that
// is shown on the trace (the selected signal filled).
using System.Drawing;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class FreqScanSpectrum : Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter {
        private readonly SignalListAnnotation _signals;

        public FreqScanSpectrum(SignalListAnnotation signalListAnnotation) : base(6) {
            Name = "FreqScanSpectrum";
            _signals = signalListAnnotation;
        }

        /// <summary>Takes the theme's colours (dark: white on black, light: black on white) and redraws.</summary>
        public virtual void SetGraphThemes(Agilent.SA.Types.Themes themes) {
            bool light = themes == Agilent.SA.Types.Themes.Light;
            Themes.CurrentValue = themes;
            Themes.BackColor = light ? Color.White : Color.Black;
            Themes.TextColor = light ? Color.Black : Color.White;
            Themes.NormalAnnotColor = Themes.TextColor;
            RequestRedraw();
        }

        /// <summary>True when the y axis is in a linear unit (volts, watts, amperes) rather than in dB.</summary>
        public bool IsYLinUnit() {
            return !string.IsNullOrEmpty(YUnit) && !YUnit.StartsWith("dB", System.StringComparison.Ordinal);
        }

        protected override void OnDrawAfterData(DrawTraceEventArgs e) {
            base.OnDrawAfterData(e);
            if (_signals == null || XStop == XStart || YTop == YBottom)
                return;
            Rectangle r = Graticule.DrawArea;
            using (Pen pen = new Pen(Themes.TextColor))
            using (Brush brush = new SolidBrush(Themes.TextColor)) {
                for (int i = 0; i < _signals.NumSignals && i < SignalListAnnotation.MaxSignals; i++) {
                    if (!_signals.ShowAnnot[i])
                        continue;
                    float x = r.Left + (float)((_signals.Signals[i].X - XStart) / (XStop - XStart) * r.Width);
                    float y = r.Top + (float)((YTop - _signals.Signals[i].Y) / (YTop - YBottom) * r.Height);
                    PointF[] mark = { new PointF(x, y - 8), new PointF(x - 4, y - 16), new PointF(x + 4, y - 16) };
                    if (i == _signals.SelectedSignal)
                        e.Graphics.FillPolygon(brush, mark);
                    else
                        e.Graphics.DrawPolygon(pen, mark);
                }
            }
        }
    }
}
