// Stand-in for the host's frequency scan spectrum graph: the draw engine graph with the scan's traces
// across frequency, the marker readout, and a mark at each signal of the signal list annotation that
// is shown on the trace (the selected signal filled); a line at the meters' frequency while FreqLineVisible.
using System.Collections.Generic;
using System.Drawing;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class FreqScanSpectrum : Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter {
        private readonly SignalListAnnotation _signals;

        public FreqScanSpectrum(SignalListAnnotation signalListAnnotation) : base(28) {
            Name = "FreqScanSpectrum";
            _signals = signalListAnnotation;
        }

        // Traces: the three scan traces, then a limit, margin, limit extrema and margin extrema trace
        // for each limit line, then the amplitude correction trace.
        public const int LimitCount = 6;
        public int LimitTraceStartIndex { get { return 3; } }
        public int MarginTraceStartIndex { get { return 3 + LimitCount; } }
        public int LimitExtremaStartIndex { get { return 3 + 2 * LimitCount; } }
        public int MarginExtremaStartIndex { get { return 3 + 3 * LimitCount; } }
        public int AmpcorTraceIndex { get { return 3 + 4 * LimitCount; } }

        public GraphAnnotation Annotation { get; } = new GraphAnnotation();

        /// <summary>The line of the marker readout that the screen writes the selected marker's level into.</summary>
        protected virtual TextDisplay MarkerLevelText { get { return MarkerResults.Result.UseExternalFormat || MarkerResults.IsDelta ? MarkerResults.Result : MarkerReadOut.SecondLineText; } }

        /// <summary>The selected marker's readout, drawn at the top right while it is on (else null): its frequency, then its
        /// level as the screen wrote it; a delta marker's frequency and level less its reference marker's (RefNumber, from 1), in Hz and dB.</summary>
        public string MarkerReadoutText {
            get {
                int selected = SelectedMarker;
                if (!AnnotationOn || selected < 1 || selected > Markers.Count || Markers[selected - 1].Mode == MarkerMode.Off) return null;
                TextDisplay y = MarkerLevelText;
                GraphMarker m = Markers[selected - 1];
                int r = m.RefNumber;
                if ((m.Mode == MarkerMode.Delta || m.Mode == MarkerMode.DeltaMarker) && r >= 1 && r <= Markers.Count && r != selected)
                    return "Mkr" + selected + " Δ" + r + " " + FormatX(m.X - Markers[r - 1].X) + "  "
                        + (m.Y - Markers[r - 1].Y).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " dB";
                return "Mkr" + selected + " " + FormatX(m.X) + "  " + (y.UseExternalFormat ? y.FormatedString : y.Text);
            }
        }

        protected override void UpdateMarkerText(Graphics g) {
            string text = MarkerReadoutText;
            if (text == null) return;
            using (Brush b = new SolidBrush(Color.White))
                g.DrawString(text, Font, b, Graticule.DrawArea.Right - g.MeasureString(text, Font).Width - 8, 2);
        }
        public MarkerResults MarkerResults { get; } = new MarkerResults();
        public HorizDisplayLine PkThreshLine { get; } = new HorizDisplayLine("Threshold");
        public HorizDisplayLine DisplayLine { get; } = new HorizDisplayLine("Display Line");
        public TextDisplay RefOffset { get; } = new TextDisplay("Ref Offst", "dB") { Visible = false };
        /// <summary>The bar of scan settings above the graph (kept; hidden while screen annotation shows).</summary>
        public TextDisplay RbwText { get; } = new TextDisplay("Res BW ", "Hz");
        public TextDisplay VbwText { get; } = new TextDisplay("VBW ", "Hz");
        public TextDisplay MeasTimeText { get; } = new TextDisplay("Meas Time ", "s");
        public TextDisplay StepSizeText { get; } = new TextDisplay("Step ", "Hz");
        public TextDisplay OpenBracket { get; } = new TextDisplay("(", "");
        public TextDisplay CloseBracket { get; } = new TextDisplay(")", "");
        public System.Drawing.Font AnnotTitleFont { get; set; }
        public System.Drawing.Font AnnotValueFont { get; set; }

        public double StartFreq { get { return XStart; } set { XStart = value; RequestRedraw(); } }
        public double StopFreq { get { return XStop; } set { XStop = value; RequestRedraw(); } }
        // The range shown while stepping through the ranges one by one.
        public double ViewStartFreq { get; set; }
        public double ViewStopFreq { get; set; }
        public bool ViewRangeVisible { get; set; }
        public ScaleType XScale { get; set; }
        public ScaleType YScale { get; set; }

        // The settings the graph annotates (and whether each is auto).
        public double Rbw { get; set; }
        public double Vbw { get; set; }
        public double StepSize { get; set; }
        public double MeasTime { get; set; }
        public double ScanTime { get; set; }
        public int ScanPoints { get; set; }
        public int NumPoints { get; set; }
        public double MetersFreq { get; set; }
        public bool RbwMode { get; set; }
        public bool StepSizeMode { get; set; }
        public bool MeasTimeMode { get; set; }
        public bool ScanTimeMode { get; set; }
        public bool ScanPointsMode { get; set; }
        public bool StartFreqMode { get; set; }
        public bool StopFreqMode { get; set; }
        public bool IsStepDwellMode { get; set; }

        public bool FreqLineVisible { get; set; }
        public bool DetBarVisible { get; set; }
        public bool DetBarViewOn { get; set; }
        public bool DrawSideBorder { get; set; } = true;
        public bool AutoDecimationOn { get; set; }
        public bool IsLimitEditorTurnedOn { get; set; }
        public bool EditLimit { get; set; }
        // A line at the frequency the scan has reached, while it is under way.
        public bool IndicatorVisible { get; set; }
        public double IndicatorFreq { get; set; }
        public bool SubrangeEdgeVisible { get; set; }
        public double[] SubrangeStopFreq { get; set; }
        /// <summary>The point of the limit being edited, in graph units.</summary>
        public PointF EditPoint { get; private set; }

        public void TurnOnScreenAnnotation() { Graticule.ShowAnnot = true; RequestRedraw(); }
        public void TurnOffScreenAnnotation() { Graticule.ShowAnnot = false; RequestRedraw(); }

        public void EditXY(double x, double y) {
            EditPoint = new PointF((float)x, (float)y);
            RequestRedraw();
        }

        /// <summary>Which scan trace each limit line tests, and its test result (0 pass).</summary>
        public bool[] LimitOn { get; private set; } = new bool[LimitCount];
        public int[] LimitTestTrace { get; private set; } = new int[LimitCount];
        public int[] LimitPassFail { get; private set; } = new int[LimitCount];

        public void ClearLimitAssignments(int points) {
            for (int i = 0; i < LimitOn.Length; i++) LimitOn[i] = false;
        }

        public void SetLimitAssignments(int limit, bool on, int traceNum, double margin, IList<float> x, IList<float> y, IList<float> marginY) {
            LimitOn[limit] = on;
            LimitTestTrace[limit] = traceNum;
        }

        /// <summary>Draws a limit line (and its margin line when one is given) through its points.</summary>
        public void UpdateLimitLine(int limit, bool on, int length, int traceNum, IList<float> x, IList<float> y, IList<float> marginY, int[] displayRegion) {
            SetTrace(LimitTraceStartIndex + limit, on, length, x, y);
            SetTrace(MarginTraceStartIndex + limit, on && marginY != null, length, x, marginY);
        }

        /// <summary>The same, for a line of which the first validLength points hold values.</summary>
        public void UpdateLimitLine(int limit, bool on, int length, int validLength, int traceNum, IList<float> x, IList<float> y, IList<float> marginY, int[] displayRegion) {
            UpdateLimitLine(limit, on, System.Math.Min(length, validLength), traceNum, x, y, marginY, displayRegion);
        }

        private void SetTrace(int index, bool on, int length, IList<float> x, IList<float> y) {
            GraphTrace t = Traces.Items[index];
            t.On = on;
            if (!on || x == null || y == null) { t.Data = null; return; }
            int n = System.Math.Min(length, System.Math.Min(x.Count, y.Count));
            double[] xs = new double[n], ys = new double[n];
            for (int i = 0; i < n; i++) { xs[i] = x[i]; ys[i] = y[i]; }
            t.XData = xs;
            t.Data = ys;
        }

        public void UpdateLimitPassFail(bool testLimits, bool[] on, int[] traceNum, int[] passFail) {
            for (int i = 0; i < on.Length && i < LimitOn.Length; i++) {
                LimitOn[i] = on[i];
                LimitTestTrace[i] = traceNum[i];
                LimitPassFail[i] = testLimits ? passFail[i] : 0;
            }
            RequestRedraw();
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

        /// <summary>A vertical line across the plot area at a frequency inside the X range.</summary>
        protected void DrawFreqLine(Graphics g, double freq, Color color) {
            Rectangle r = Graticule.DrawArea;
            if (XStop == XStart || freq < System.Math.Min(XStart, XStop) || freq > System.Math.Max(XStart, XStop))
                return;
            float x = r.Left + (float)((freq - XStart) / (XStop - XStart) * r.Width);
            using (Pen pen = new Pen(color))
                g.DrawLine(pen, x, r.Top, x, r.Bottom);
        }

        /// <summary>True when the y axis is in a linear unit (volts, watts, amperes) rather than in dB.</summary>
        public bool IsYLinUnit() {
            return !string.IsNullOrEmpty(YUnit) && !YUnit.StartsWith("dB", System.StringComparison.Ordinal);
        }

        protected override void OnDrawAfterData(DrawTraceEventArgs e) {
            base.OnDrawAfterData(e);
            Rectangle r = Graticule.DrawArea;
            if (FreqLineVisible)
                DrawFreqLine(e.Graphics, MetersFreq, Color.Orange);
            if (_signals == null || XStop == XStart || YTop == YBottom)
                return;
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
