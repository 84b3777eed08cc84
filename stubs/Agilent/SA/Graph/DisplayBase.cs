// Stand-in for the host's graph control base: a WinForms control that draws a grid, its traces, markers and text plainly,
// calling the draw hooks (after background, before data, after data) that derived displays override.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public partial class DisplayBase : Control {
        private readonly GraphTraceList _traces = new GraphTraceList();
        private readonly GraphMarkerList _markers = new GraphMarkerList();
        private readonly GraphThemes _themes = new GraphThemes();
        private readonly Graticule _graticule;
        private static readonly Color[] TraceColors = { Color.Yellow, Color.Cyan, Color.Magenta, Color.LimeGreen, Color.RoyalBlue, Color.Orange };

        public DisplayBase() : this(1) {
        }

        public DisplayBase(int numTraces) {
            _graticule = new Graticule(this) { XMarginLeft = 40, XMarginRight = 10, YMarginTop = 20, YMarginBottom = 30 };
            _markers.Selected = () => SelectedMarker;
            _markers.Select = n => SelectedMarker = n;
            YRef = new TextDisplay("Ref", "") { UnitOf = () => YUnitConversion.CurrentUnit == Types.YUnitType.Abs ? "" : YUnitConversion.CurrentUnit.ToString() };
            YCenter = new TextDisplay("Center", "");
            XLeftText = new TextDisplay("Start", "");
            XRightText = new TextDisplay("Stop", "");
            DirtyMarker = new SimpleTextDisplay("*") { Visible = false, TextAlign = StringAlignment.Far };
            AnnotationOn = true;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            base.Dock = DockStyle.Fill;
            XDivisions = 10;
            YDivisions = 10;
            XUnit = "Hz";
            YUnit = "dBm";
            YTop = 0;
            YBottom = -100;
            XStart = 0;
            XStop = 1;
            TitleVisible = true;
            NumTraces = numTraces;
            NumHDisplayLines = 2;
            CDraw.TraceCount = () => NumTraces;
        }

        public int NumTraces {
            get { return _traces.Count; }
            set {
                while (_traces.Count < value)
                    _traces.Add(new TraceData { CurrentColor = TraceColors[_traces.Count % TraceColors.Length] });
                if (_traces.Count > value)
                    _traces.RemoveRange(value, _traces.Count - value);
            }
        }

        public GraphTraceList Traces {
            get { return _traces; }
        }

        /// <summary>The selected trace (SelectedTrace is 1-based).</summary>
        public GraphTrace SelectedTraceData {
            get { return _traces[System.Math.Max(0, System.Math.Min(_traces.Count - 1, (int)SelectedTrace - 1))]; }
        }

        public GraphMarkerList Markers {
            get { return _markers; }
        }

        /// <summary>The selected marker (SelectedMarker counts from 1), or a new one while the graph holds none.</summary>
        public GraphMarker SelectedMarkerData {
            get {
                int i = (int)SelectedMarker - 1;
                return i >= 0 && i < _markers.Count ? _markers[i] : new GraphMarker();
            }
        }

        public GraphThemes Themes {
            get { return _themes; }
        }

        public Graticule Graticule {
            get { return _graticule; }
        }

        /// <summary>The reference level, centre and x edge texts; each is drawn while it is visible (YCenter may be null).</summary>
        public TextDisplay YRef { get; set; }
        public TextDisplay YCenter { get; set; }
        public TextDisplay XLeftText { get; set; }
        public TextDisplay XRightText { get; set; }

        /// <summary>The mark that the shown data is out of date; derived displays place and draw it.</summary>
        public SimpleTextDisplay DirtyMarker { get; set; }
        public Font DirtyMarkerFont { get; set; }

        /// <summary>Whether the annotation texts are drawn.</summary>
        public bool AnnotationOn { get; set; }
        public bool IsChanged { get; set; }

        public string Title { get; set; }
        public bool TitleVisible { get; set; }
        public double XStart { get; set; }
        public double XStop { get; set; }
        public double YTop { get; set; }
        public double YBottom { get; set; }
        public int XDivisions { get; set; }
        public int YDivisions { get; set; }

        private CoordScale _cScale;

        /// <summary>The coordinate scale the graph is set to.</summary>
        public CoordScale CScale { get { return _cScale ?? (_cScale = new CoordScale(this)); } }

        /// <summary>The bottom of the Y range, and its height above that.</summary>
        public double YMin {
            get { return YBottom; }
            set { double range = YTop - YBottom; YBottom = value; YTop = value + range; }
        }

        public double YRange {
            get { return YTop - YBottom; }
            set { YTop = YBottom + value; }
        }

        /// <summary>Raised when the selected marker is moved on the graph.</summary>
        public event System.EventHandler SelectMarkerXChanged;

        protected void OnSelectMarkerXChanged() {
            SelectMarkerXChanged?.Invoke(this, System.EventArgs.Empty);
        }

        public string XUnit { get; set; }
        public string YUnit { get; set; }
        // The unit of the graticule's divisions (" dB/div", " %"), where the graph is given one, else YUnit.
        private string YUnitShown { get { return _graticule.CustomPDivUnit == null ? YUnit : _graticule.CustomPDivUnit.Replace("/div", "").Trim(); } }
        public string LowerLeftText { get; set; }
        public string LowerRightText { get; set; }

        /// <summary>Sets the y values of one trace (0-based) and redraws.</summary>
        public void SetTraceData(int trace, double[] data) {
            if (trace < 0)
                return;
            if (trace >= _traces.Count)
                NumTraces = trace + 1;
            _traces[trace].Data = data;
            RequestRedraw();
        }

        public virtual void SetUpXRange(double start, double stop) {
            XStart = start;
            XStop = stop;
            RequestRedraw();
        }

        public virtual void SetUpYRange(double bottom, double top) {
            YBottom = bottom;
            YTop = top;
            RequestRedraw();
        }

        public void Refresh(RefreshType type) {
            RepaintNow();
        }

        public void Refresh(Xsa.Presentation.DrawEngineBase.RefreshType type) {
            RepaintNow();
        }

        public void Refresh(Agilent.SA.DrawEngine.RefreshType type) {
            RepaintNow();
        }

        public void Refresh(GraphDrawRefreshType type) {
            RepaintNow();
        }

        private void RepaintNow() {
            if (!IsHandleCreated || IsDisposed)
                return;
            if (InvokeRequired)
                BeginInvoke((MethodInvoker)Invalidate);
            else
                base.Refresh();
        }

        protected virtual void OnDrawAfterBackground(DrawTraceEventArgs e) {
        }

        protected virtual void OnDrawBeforeData(DrawTraceEventArgs e) {
        }

        protected virtual void OnDrawAfterData(DrawTraceEventArgs e) {
        }

        /// <summary>Draws a graph's own marks (peak annotations, ...) over the traces and markers.</summary>
        protected virtual void OnDrawCustomMarker(DrawTraceEventArgs e) {
        }

        public void RequestRedraw() {
            if (IsHandleCreated && !IsDisposed)
                BeginInvoke((MethodInvoker)Invalidate);
        }

        /// <summary>Whether a marker is drawn: every marker the graph was handed, but a marker of the engine's bank
        /// (Markers[i] before the graph made its own) that is off and was not placed since it was made Off, or was hidden.</summary>
        protected virtual bool IsMarkerShown(GraphMarker marker) {
            return !GraphMarkerList.IsBankMarkerOff(marker);
        }

        protected virtual bool IsTraceShown(int index) {
            return _traces[index].Visible;
        }

        private bool _dockSet;

        /// <summary>A display fills its parent until its code docks it or places it away from the origin.</summary>
        public override DockStyle Dock {
            get { return base.Dock; }
            set { _dockSet = true; base.Dock = value; }
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) {
            if (!_dockSet && base.Dock == DockStyle.Fill && (specified & BoundsSpecified.Location) != 0 && (x != 0 || y != 0))
                base.Dock = DockStyle.None;
            base.SetBoundsCore(x, y, width, height, specified);
        }

        /// <summary>A font larger than the margins were made for widens them: the title above the grid, the
        /// reference level left of it and the x labels under it stand clear of the grid.</summary>
        protected override void OnFontChanged(EventArgs e) {
            base.OnFontChanged(e);
            _graticule.YMarginTop = System.Math.Max(_graticule.YMarginTop, Font.Height + 4);
            _graticule.YMarginBottom = System.Math.Max(_graticule.YMarginBottom, Font.Height + 8);
            _graticule.XMarginLeft = System.Math.Max(_graticule.XMarginLeft, TextRenderer.MeasureText("0 dBm", Font).Width);
        }

        protected override void OnPaint(PaintEventArgs e) {
            System.Drawing.Graphics g = e.Graphics;
            g.Clear(_themes.BackColor);
            DrawTraceEventArgs args = new DrawTraceEventArgs(g);
            Rectangle r = _graticule.DrawArea;
            if (r.Width < 1 || r.Height < 1)
                r = new Rectangle(r.Location, new Size(System.Math.Max(1, r.Width), System.Math.Max(1, r.Height)));
            float titleEnd = 0;
            // An untitled graph whose view named its Y reference (the quantity it plots) has that name for its title.
            string title = string.IsNullOrEmpty(Title) && YRef is YDisplay ? YRef.Name : Title;
            if (TitleVisible && !string.IsNullOrEmpty(title) && AnnotationOn) {
                using (Brush b = new SolidBrush(_themes.TextColor))
                    g.DrawString(title, Font, b, r.Left, 2);
                titleEnd = r.Left + g.MeasureString(title, Font).Width;
            }
            using (Pen grid = new Pen(_themes.GridColor)) {
                for (int i = 0; i <= XDivisions; i++) {
                    int x = r.Left + r.Width * i / System.Math.Max(1, XDivisions);
                    g.DrawLine(grid, x, r.Top, x, r.Bottom);
                }
                for (int i = 0; i <= YDivisions; i++) {
                    int y = r.Top + r.Height * i / System.Math.Max(1, YDivisions);
                    g.DrawLine(grid, r.Left, y, r.Right, y);
                }
            }
            OnDrawAfterBackground(args);
            OnDrawBeforeData(args);
            // Traces stay inside the grid.
            g.SetClip(r);
            for (int t = 0; t < _traces.Count; t++) {
                double[] d = _traces[t].Data;
                if (d == null || d.Length < 2 || !IsTraceShown(t))
                    continue;
                PointF[] pts = new PointF[d.Length];
                for (int i = 0; i < d.Length; i++)
                    pts[i] = new PointF(TracePointX(_traces[t], i, d.Length, r), YToPixel(TraceY(d[i]), r));
                if (IsPointsTrace(t)) {
                    using (Brush pb = new SolidBrush(_traces[t].CurrentColor))
                        foreach (PointF pt in pts)
                            g.FillRectangle(pb, pt.X - 1, pt.Y - 1, 2, 2);
                } else {
                    using (Pen p = new Pen(_traces[t].CurrentColor))
                        g.DrawLines(p, pts);
                }
            }
            g.ResetClip();
            foreach (HorizDisplayLine line in HDisplayLines) {
                if (!line.Visible)
                    continue;
                float y = YToPixel(line.Value, r);
                using (Pen p = new Pen(line.LineColor))
                    g.DrawLine(p, r.Left, y, r.Right, y);
                if (line.Label.Visible)
                    using (Brush lb = new SolidBrush(line.LineColor))
                        g.DrawString(line.Label.Text, Font, lb, r.Left + 2, y - Font.Height);
            }
            using (Brush b = new SolidBrush(_themes.TextColor)) {
                foreach (GraphMarker m in _markers) {
                    if (!IsMarkerShown(m) || double.IsNaN(m.Y))
                        continue;
                    float x = XToPixel(m.X, r), y = YToPixel(m.Y, r);
                    g.FillPolygon(b, new[] { new PointF(x, y), new PointF(x - 4, y - 8), new PointF(x + 4, y - 8) });
                    g.DrawString(m.Label ?? string.Empty, Font, b, x + 4, y - 20);
                }
                bool annot = AnnotationOn && _graticule.ShowAnnot;
                // A titled graph that placed its reference text above the grid (YRef.X, YRef.Y) has it there, on the
                // title's line after the title, as the graph writes it; else the top of the Y axis is labelled.
                if (annot && YRef != null && YRef.Visible && titleEnd > 0 && YRef.X > 0 && YRef.Y > 0 && YRef.Y < r.Top)
                    g.DrawString(YRef.Name + " " + (YRef.UseExternalFormat ? YRef.FormatedString : double.IsNaN(YRef.Value) ? YTopText : FormatY(YRef.Value, YUnitShown)),
                        Font, b, System.Math.Max(YRef.X, titleEnd + 8), 2);
                else if (annot && YRef != null && YRef.Visible)
                    g.DrawString(YTopText, Font, b, 0, r.Top);
                if (annot && YCenter != null && YCenter.Visible)
                    g.DrawString(FormatY((YTop + YBottom) / 2, null), Font, b, 0, r.Top + r.Height / 2);
                if (annot && XLeftText != null && XLeftText.Visible)
                    g.DrawString(LowerLeftText ?? FormatX(XStart), Font, b, r.Left, r.Bottom + 4);
                string right = LowerRightText ?? FormatX(XStop);
                if (annot && XRightText != null && XRightText.Visible)
                    g.DrawString(right, Font, b, r.Right - g.MeasureString(right, Font).Width, r.Bottom + 4);
            }
            UpdateMarkerText(g);
            OnDrawCustomMarker(args);
            OnDrawAfterData(args);
            base.OnPaint(e);
        }

        /// <summary>The label at the top of the Y axis: the top value and its unit.</summary>
        public string YTopText { get { return FormatY(YTop, YUnitShown); } }

        /// <summary>A Y axis label: the value, then its unit where one is given.</summary>
        protected virtual string FormatY(double y, string unit) {
            return y.ToString("0.##", CultureInfo.InvariantCulture) + (unit == null ? "" : " " + unit);
        }

        protected string FormatX(double x) {
            string[] pre = { "", "k", "M", "G", "T" };
            int k = 0;
            double v = x;
            while (System.Math.Abs(v) >= 1000 && k < pre.Length - 1) {
                v /= 1000;
                k++;
            }
            return v.ToString("0.######", CultureInfo.InvariantCulture) + " " + pre[k] + XUnit;
        }

        /// <summary>A trace value in the graph's Y units (as given, unless a graph converts it).</summary>
        protected virtual double TraceY(double v) {
            return v;
        }

        private float YToPixel(double y, Rectangle r) {
            double span = YTop - YBottom;
            if (span == 0)
                span = 1;
            double f = (YTop - y) / span;
            f = System.Math.Max(-0.05, System.Math.Min(1.05, f));
            return (float)(r.Top + f * r.Height);
        }

        /// <summary>Whether a trace is drawn as points only (its draw order's graph type).</summary>
        protected virtual bool IsPointsTrace(int t) {
            return CDraw.IsPoints(t);
        }

        /// <summary>Whether a trace's points stand at their x (the start and step the trace was given), not evenly across the grid.</summary>
        protected bool PointsAtX { get; set; }

        protected virtual float TracePointX(GraphTrace trace, int i, int n, Rectangle r) {
            return PointsAtX && trace.StepX > 0 ? XToPixel(trace.StartX + i * trace.StepX, r) : r.Left + (float)r.Width * i / (n - 1);
        }

        protected float XToPixel(double x, Rectangle r) {
            double span = XStop - XStart;
            if (span == 0)
                span = 1;
            return (float)(r.Left + (x - XStart) / span * r.Width);
        }

        /// <summary>The horizontal display lines (trigger and display levels); NumHDisplayLines sets how many.</summary>
        public List<HorizDisplayLine> HDisplayLines { get; } = new List<HorizDisplayLine>();

        /// <summary>Annotation texts the derived graph adds; drawn after the data.</summary>
        protected List<SimpleTextDisplay> m_annotList = new List<SimpleTextDisplay>();
        /// <summary>The graph's title text, and the fonts of its annotation names and values.</summary>
        protected SimpleTextDisplay m_title = new SimpleTextDisplay(string.Empty) { Visible = false };
        protected Font m_annotTitleFont;
        protected Font m_annotValueFont;
        /// <summary>Whether the results shown are stale (the dirty marker is drawn).</summary>
        public bool DirtyFlag { get; set; }

        /// <summary>Data-to-pixel map of the present ranges and plot area.</summary>
        public CoordMap Coordinate {
            get { return new CoordMap(_graticule.DrawArea, XStart, XStop, YBottom, YTop) { Owner = this }; }
        }

        /// <summary>The markers' drawing settings, over Markers.</summary>
        public MarkerDisplaySettings CMarkers {
            get { return _cmarkers ?? (_cmarkers = new MarkerDisplaySettings(_markers)); }
        }

        private MarkerDisplaySettings _cmarkers;

        /// <summary>The graph's activity indicator text; kept as set.</summary>
        public SimpleTextDisplay Indicator { get; } = new SimpleTextDisplay(string.Empty);

        public DrawEngine.MkrDragMode DragMode { get; set; }

        /// <summary>Adds a child control (a scroll bar) over the graph.</summary>
        public void Add(Control control) {
            Controls.Add(control);
        }

        /// <summary>How the axes are divided (set through Coordinate).</summary>
        public ScaleType XScaleType { get; set; }
        public ScaleType YScaleType { get; set; }

        public YUnitConversion YUnitConversion { get; set; } = new YUnitConversion();

        public AnnotationSettings CAnnotation { get; } = new AnnotationSettings();

        public AutoScaleMode AutoScaleMode { get; set; }

        public void RefreshAnnotation() {
            RequestRedraw();
        }

        public void RefreshDisplay() {
            RequestRedraw();
        }

        public void RefreshDisplay(RefreshType type) {
            RequestRedraw();
        }

        public void RefreshDisplay(Xsa.Presentation.DrawEngineBase.RefreshType type) {
            RequestRedraw();
        }

        /// <summary>The symbol data, drawing and scale settings of the graph.</summary>
        public SymbolData CData { get; } = new SymbolData();
        public DrawOrder CDraw { get; } = new DrawOrder();
    }
}
