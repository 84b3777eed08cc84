// Stand-in for the draw engine control: a WinForms control that keeps the drawing settings it is
// given and draws plainly its grid, its y data (SetData) across SclXDataMin..SclXDataMax scaled to
// SclYMin..SclYMax, its markers and grid texts. DataAsStrings is kept as given.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Graph.DrawEngine {
    [System.ComponentModel.DesignerCategory("")]
    public class DrawEngineCtl : ScrollableControl {
        private double[] _data = new double[0];

        public DrawEngineCtl() {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            GridXTicks = 10;
            GridYTicks = 10;
            SclXDataMax = 1;
            SclYMax = 1;
            GridVisible = true;
        }

        public bool AnnIsLinesTopAuto { get; set; }
        public Color AnnXColor { get; set; }
        public NumberType AnnXNumberType { get; set; }
        public string AnnXTitle { get; set; }
        public bool AnnXVisible { get; set; }
        public bool AnnXYIsForeColor { get; set; }
        public Color AnnYColor { get; set; }
        public NumberType AnnYNumberType { get; set; }
        public string AnnYTitle { get; set; }
        public bool AnnYVisible { get; set; }
        public BorderType BorderStyle { get; set; }
        public string[] DataAsStrings { get; set; }
        public string DataXUnit { get; set; }
        public string DataYUnit { get; set; }
        public int DebugMask { get; set; }
        public string DebugName { get; set; }
        public Color DrawAltColor { get; set; }
        public BarDrawType DrawBarType { get; set; }
        public Color DrawColor { get; set; }
        public GraphDrawType DrawGraphType { get; set; }
        public DrawLimitType DrawLimit { get; set; }
        public float DrawLineWidth { get; set; }
        public PointDrawType DrawPointType { get; set; }
        public int DrawShapeSize { get; set; }
        public ShapeDrawType DrawShapeType { get; set; }
        public Color DrawSymColor { get; set; }
        public StateType DrawSymPilotShape { get; set; }
        public float DrawSymPilotSize { get; set; }
        public StateType DrawSymStateShape { get; set; }
        public float DrawSymStateSize { get; set; }
        public SymbolDrawType DrawSymType { get; set; }
        public Color GridBackColor { get; set; }
        public Color GridBorderColor { get; set; }
        public float GridBorderLineWidth { get; set; }
        public BorderType GridBorderStyle { get; set; }
        public Color GridColor { get; set; }
        public float GridLineWidth { get; set; }
        public string[] GridText { get; set; }
        public bool GridVisible { get; set; }
        public GridDrawType GridXLineType { get; set; }
        public double GridXMaxDecades { get; set; }
        public short GridXTicks { get; set; }
        public GridDrawType GridYLineType { get; set; }
        public short GridYTicks { get; set; }
        public bool IsChanged { get; set; }
        public bool IsKeyTranslateEnable { get; set; }
        public bool IsRefreshOnChanged { get; set; }
        public Color MkrColor { get; set; }
        public bool MkrIsOnDataPoint { get; set; }
        public MkrShapeType MkrShape { get; set; }
        public int MkrsCount { get; set; }
        public bool MkrVisible { get; set; }
        /// <summary>X data position (in data index units) of each marker shown.</summary>
        public double[] MkrPositions { get; set; }
        public XCoordType SclXCoordinate { get; set; }
        public double SclXDataMax { get; set; }
        public double SclXDataMin { get; set; }
        public XAxisType SclXStyle { get; set; }
        public YCoordType SclYCoordinate { get; set; }
        public double SclYMax { get; set; }
        public double SclYMin { get; set; }
        public YAxisType SclYStyle { get; set; }

        /// <summary>The y values drawn, evenly across the x range.</summary>
        public double[] Data {
            get { return _data; }
        }

        /// <summary>Takes new y data and draws it.</summary>
        public void SetData(double[] y) {
            _data = y ?? new double[0];
            IsChanged = true;
            if (SclYStyle == YAxisType.Auto && _data.Length > 0) {
                double min = double.MaxValue, max = double.MinValue;
                foreach (double v in _data) { min = Math.Min(min, v); max = Math.Max(max, v); }
                if (max <= min) { max = min + 1; }
                SclYMin = min;
                SclYMax = max;
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Rectangle r = ClientRectangle;
            r.Inflate(-2, -2);
            if (r.Width <= 0 || r.Height <= 0) return;
            using (SolidBrush back = new SolidBrush(GridBackColor.IsEmpty ? BackColor : GridBackColor))
                g.FillRectangle(back, r);
            if (GridVisible) {
                using (Pen grid = new Pen(GridColor.IsEmpty ? Color.Gray : GridColor)) {
                    int nx = Math.Max(1, (int)GridXTicks), ny = Math.Max(1, (int)GridYTicks);
                    for (int i = 0; i <= nx; i++) g.DrawLine(grid, r.Left + r.Width * i / nx, r.Top, r.Left + r.Width * i / nx, r.Bottom);
                    for (int i = 0; i <= ny; i++) g.DrawLine(grid, r.Left, r.Top + r.Height * i / ny, r.Right, r.Top + r.Height * i / ny);
                }
            }
            double span = SclYMax - SclYMin;
            if (_data.Length > 1 && span > 0) {
                PointF[] pts = new PointF[_data.Length];
                for (int i = 0; i < _data.Length; i++) {
                    float x = r.Left + r.Width * i / (float)(_data.Length - 1);
                    float y = r.Bottom - (float)((_data[i] - SclYMin) / span * r.Height);
                    pts[i] = new PointF(x, Math.Max(r.Top, Math.Min(r.Bottom, y)));
                }
                using (Pen line = new Pen(DrawColor.IsEmpty ? Color.Yellow : DrawColor, Math.Max(1f, DrawLineWidth)))
                    g.DrawLines(line, pts);
                if (MkrVisible && MkrPositions != null) {
                    using (SolidBrush mkr = new SolidBrush(MkrColor.IsEmpty ? Color.White : MkrColor)) {
                        foreach (double p in MkrPositions) {
                            int i = (int)Math.Max(0, Math.Min(_data.Length - 1, Math.Round(p)));
                            PointF at = pts[i];
                            g.FillPolygon(mkr, new[] { at, new PointF(at.X - 4, at.Y - 8), new PointF(at.X + 4, at.Y - 8) });
                        }
                    }
                }
            }
            if (GridText != null) {
                using (SolidBrush text = new SolidBrush(ForeColor)) {
                    float y = r.Top + 2;
                    foreach (string s in GridText) {
                        if (string.IsNullOrEmpty(s)) continue;
                        g.DrawString(s, Font, text, r.Left + 2, y);
                        y += Font.Height;
                    }
                }
            }
        }
    }
}
