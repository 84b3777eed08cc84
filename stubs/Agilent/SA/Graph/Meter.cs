// Stand-in for the host's EMI meter: a DisplayBase that draws one bar a detector (current power as
// the bar, max power as a line, the limit as a red line) against the reference level and scale,
// with the power and frequency texts the view hands it (each detector's name and power in its bar's column, on black).
using System.Drawing;
using Agilent.SA.Types;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class Meter : Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter {
        public const int Bars = 3;

        public class BarGraphSettings {
            public bool[] BarVisible { get; } = { true, true, true };
        }

        public Meter() : base(1) {
            Name = "Meter";
            // The bars stand side by side: there is no x axis to annotate.
            XLeftText.Visible = false;
            XRightText.Visible = false;
        }

        public BarGraphSettings BarGraph { get; } = new BarGraphSettings();
        public bool[] BarGraphState { get; } = { true, true, true };
        public double[] CurrBarPower { get; } = { double.NaN, double.NaN, double.NaN };
        public double[] MaxBarPower { get; } = { double.NaN, double.NaN, double.NaN };
        public double[] Limit { get; } = new double[Bars];
        public bool[] LimitOn { get; } = new bool[Bars];
        public Detector[] DetectorType { get; } = { Detector.Peak, Detector.QuasiPeak, Detector.EmiAverage };
        public string[] MaxPowerTxt { get; set; } = new string[Bars];
        public string[] CurrPowerTxt { get; set; } = new string[Bars];
        public string[] MaxPowerFreqTxt { get; } = new string[Bars];
        public string[] FreqUnitTxt { get; } = new string[Bars];
        public bool PowerArrowVisible { get; set; }
        public bool ExpandMeter { get; set; }
        public bool DirtyFlag { get; set; }
        public Themes BarsTheme { get; private set; }

        public void SetBarsThemes(Themes theme) {
            BarsTheme = theme;
            Invalidate();
        }

        /// <summary>The short name a detector is shown under.</summary>
        public static string GetDetectorType(Detector detector) {
            switch (detector) {
                case Detector.Peak:
                case Detector.PosPeak:
                case Detector.Positive:
                    return "Peak";
                case Detector.QuasiPeak:
                case Detector.QPeak:
                    return "QPD";
                case Detector.EmiAverage:
                case Detector.EMIAverage:
                    return "EMI Avg";
                case Detector.RMSAverage:
                    return "RMS Avg";
                case Detector.NegativePeak:
                case Detector.NegPeak:
                    return "Neg Peak";
                default:
                    return detector.ToString();
            }
        }

        protected override void OnDrawAfterData(DrawEngine.DrawTraceEventArgs e) {
            base.OnDrawAfterData(e);
            Rectangle r = Graticule.DrawArea;
            if (r.Width < Bars || r.Height < 1)
                return;
            int w = r.Width / Bars;
            for (int i = 0; i < Bars; i++) {
                if (!BarGraphState[i] || !BarGraph.BarVisible[i])
                    continue;
                int left = r.Left + i * w + w / 4;
                float top = Level(CurrBarPower[i], r);
                using (Brush b = new SolidBrush(Color.Yellow))
                    e.Graphics.FillRectangle(b, left, top, w / 2, r.Bottom - top);
                float max = Level(MaxBarPower[i], r);
                e.Graphics.DrawLine(Pens.White, left, max, left + w / 2, max);
                if (LimitOn[i]) {
                    float lim = Level(Limit[i], r);
                    e.Graphics.DrawLine(Pens.Red, left, lim, left + w / 2, lim);
                }
                // The detector's name over its value, within the bar's column at the top of the grid, on black over a high bar.
                string text = GetDetectorType(DetectorType[i]) + "\n" + (CurrPowerTxt[i] ?? string.Empty);
                SizeF size = e.Graphics.MeasureString(text, Font);
                e.Graphics.FillRectangle(Brushes.Black, r.Left + i * w + (w - size.Width) / 2, r.Top + 2, size.Width, size.Height);
                using (StringFormat f = new StringFormat(StringFormatFlags.NoWrap) { Alignment = StringAlignment.Center })
                    e.Graphics.DrawString(text, Font, Brushes.White, new RectangleF(r.Left + i * w, r.Top + 2, w, 2 * Font.Height), f);
            }
        }

        private float Level(double value, Rectangle r) {
            if (double.IsNaN(value) || YTop == YBottom)
                return r.Bottom;
            double f = (value - YBottom) / (YTop - YBottom);
            return (float)(r.Bottom - System.Math.Max(0, System.Math.Min(1, f)) * r.Height);
        }
    }
}
