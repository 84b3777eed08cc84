// Stand-in for the host's MeasurementBar: the settings bar at the top of a measurement view, a grid of text cells (columns A, B, E, F, G; rows 0-3)
// drawn plainly, one line a cell, right of the bar's own controls; a bar that draws a cell itself (DrawCellE0, ...) keeps it out of the grid.
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Keysight.SA.Data;

namespace Agilent.SA.Application.Controls {
    [System.ComponentModel.DesignerCategory("")]
    public class MeasurementBar : UserControl {
        public enum MeasBarState {
            Normal,
            Closed,
        }

        /// <summary>Whether the bar shows the measurement as single (not continuous); the bar of a measurement sets it.</summary>
        protected bool _showsingle;

        protected string _cellA0 = string.Empty;
        protected FontStyle _cellA0Style = FontStyle.Regular;
        protected string _cellA1 = string.Empty;
        protected FontStyle _cellA1Style = FontStyle.Regular;
        protected string _cellA2 = string.Empty;
        protected FontStyle _cellA2Style = FontStyle.Regular;
        protected string _cellA3 = string.Empty;
        protected FontStyle _cellA3Style = FontStyle.Regular;
        protected string _cellB0 = string.Empty;
        protected FontStyle _cellB0Style = FontStyle.Regular;
        protected string _cellB1 = string.Empty;
        protected FontStyle _cellB1Style = FontStyle.Regular;
        protected string _cellB2 = string.Empty;
        protected FontStyle _cellB2Style = FontStyle.Regular;
        protected string _cellB3 = string.Empty;
        protected FontStyle _cellB3Style = FontStyle.Regular;
        protected string _cellE0 = string.Empty;
        protected FontStyle _cellE0Style = FontStyle.Regular;
        protected string _cellE1 = string.Empty;
        protected FontStyle _cellE1Style = FontStyle.Regular;
        protected string _cellE2 = string.Empty;
        protected FontStyle _cellE2Style = FontStyle.Regular;
        protected string _cellF0 = string.Empty;
        protected FontStyle _cellF0Style = FontStyle.Regular;
        protected string _cellF1 = string.Empty;
        protected FontStyle _cellF1Style = FontStyle.Regular;
        protected string _cellF2 = string.Empty;
        protected FontStyle _cellF2Style = FontStyle.Regular;
        protected string _cellG0 = string.Empty;
        protected FontStyle _cellG0Style = FontStyle.Regular;
        protected string _cellG1 = string.Empty;
        protected FontStyle _cellG1Style = FontStyle.Regular;
        protected string _cellG2 = string.Empty;
        protected FontStyle _cellG2Style = FontStyle.Regular;
        protected string _cellAB = string.Empty;
        protected FontStyle _cellABStyle = FontStyle.Regular;
        protected MeasBarState _barState = MeasBarState.Normal;

        /// <summary>The bar's active-function readout (a child label, empty until a bar writes it).</summary>
        protected Label _activeFunction;
        /// <summary>Whether column A (B) shows the one text CellA1A2A3 (CellB1B2B3) over its rows 1 to 3.</summary>
        protected bool _useCellA1A2A3;
        protected bool _useCellB1B2B3;
        protected string _cellA1A2A3 = string.Empty;
        protected FontStyle _cellA1A2A3Style = FontStyle.Regular;
        protected string _cellB1B2B3 = string.Empty;
        // Cells B2 and B3 as one cell.
        protected bool _useCellB2B3;
        protected string _cellB2B3 = string.Empty;
        protected FontStyle _cellB2B3Style = FontStyle.Regular;
        /// <summary>The icons of the continuous and single measurement modes.</summary>
        protected Image _continuous = ModeIcon(true);
        protected Image _single = ModeIcon(false);
        protected FontStyle _cellB1B2B3Style = FontStyle.Regular;

        protected IEnumParameter m_inputPort;
        protected IEnumParameter m_rfInput;
        protected IEnumParameter m_bbiqInput;

        public MeasurementBar() {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            Dock = DockStyle.Top;
            Height = 58;
            CellVisible = true;
            _activeFunction = new Label();
            _activeFunction.AutoSize = true;
            _activeFunction.BackColor = Color.Transparent;
            Controls.Add(_activeFunction);
        }

        /// <summary>The bar's active function; the view points it at the parameter being edited.</summary>
        public Agilent.SA.AppCommon.ActiveFunctionControl ActiveFunction { get; } = new Agilent.SA.AppCommon.ActiveFunctionControl();

        public MeasBarState BarState {
            get { return _barState; }
            set { _barState = value; RequestRedraw(); }
        }

        public bool CellVisible { get; set; }
        public bool UseCellAB { get; set; }
        public MetricsDisplayBase DefaultMetrics { get; set; }

        public string CellA1A2A3 {
            get { return _cellA1A2A3; }
            set { _cellA1A2A3 = value ?? string.Empty; RequestRedraw(); }
        }

        public FontStyle CellA1A2A3Style {
            get { return _cellA1A2A3Style; }
            set { _cellA1A2A3Style = value; RequestRedraw(); }
        }

        public string CellB1B2B3 {
            get { return _cellB1B2B3; }
            set { _cellB1B2B3 = value ?? string.Empty; RequestRedraw(); }
        }

        public bool UseCellB2B3 {
            get { return _useCellB2B3; }
            set { _useCellB2B3 = value; RequestRedraw(); }
        }

        public string CellB2B3 {
            get { return _cellB2B3; }
            set { _cellB2B3 = value ?? string.Empty; RequestRedraw(); }
        }

        public FontStyle CellB2B3Style {
            get { return _cellB2B3Style; }
            set { _cellB2B3Style = value; RequestRedraw(); }
        }

        /// <summary>A small icon: a circular arrow for continuous, a single bar for single.</summary>
        private static Image ModeIcon(bool continuous) {
            Bitmap b = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(b))
            using (Pen p = new Pen(Color.White, 2)) {
                if (continuous)
                    g.DrawArc(p, 2, 2, 12, 12, 30, 300);
                else
                    g.DrawLine(p, 8, 2, 8, 14);
            }
            return b;
        }

        public FontStyle CellB1B2B3Style {
            get { return _cellB1B2B3Style; }
            set { _cellB1B2B3Style = value; RequestRedraw(); }
        }

        /// <summary>Whether the bar shows the save (floppy) icon, its images, and one row only (kept).</summary>
        public bool Floppy { get; set; }
        public bool Images { get; set; }
        public bool Single { get; set; }

        /// <summary>The width and height of one cell of the E, F and G columns.</summary>
        protected float _efgWidth {
            get { return (float)Width / (5 + (UseCellAB ? 1 : 0)); }
        }

        protected float _efgHeight {
            get { return System.Math.Max(10f, Height / 4f); }
        }

        /// <summary>The size of the text drawn in the font.</summary>
        protected static SizeF MeasureString(System.Drawing.Graphics g, string text, Font font) {
            return g.MeasureString(text ?? string.Empty, font);
        }

        public string CellA0 {
            get { return _cellA0; }
            set { _cellA0 = value ?? string.Empty; RequestRedraw(); }
        }

        public FontStyle CellA0Style {
            get { return _cellA0Style; }
            set { _cellA0Style = value; RequestRedraw(); }
        }

        public string CellA1 {
            get { return _cellA1; }
            set { _cellA1 = value ?? string.Empty; RequestRedraw(); }
        }

        public FontStyle CellA1Style {
            get { return _cellA1Style; }
            set { _cellA1Style = value; RequestRedraw(); }
        }

        public string CellA2 {
            get { return _cellA2; }
            set { _cellA2 = value ?? string.Empty; RequestRedraw(); }
        }

        public FontStyle CellA2Style {
            get { return _cellA2Style; }
            set { _cellA2Style = value; RequestRedraw(); }
        }

        public string CellA3 {
            get { return _cellA3; }
            set { _cellA3 = value ?? string.Empty; RequestRedraw(); }
        }

        public FontStyle CellA3Style {
            get { return _cellA3Style; }
            set { _cellA3Style = value; RequestRedraw(); }
        }

        public string CellB0 {
            get { return _cellB0; }
            set { _cellB0 = value ?? string.Empty; RequestRedraw(); }
        }

        public FontStyle CellB0Style {
            get { return _cellB0Style; }
            set { _cellB0Style = value; RequestRedraw(); }
        }

        public string CellB1 {
            get { return _cellB1; }
            set { _cellB1 = value ?? string.Empty; RequestRedraw(); }
        }

        public FontStyle CellB1Style {
            get { return _cellB1Style; }
            set { _cellB1Style = value; RequestRedraw(); }
        }

        public string CellB2 {
            get { return _cellB2; }
            set { _cellB2 = value ?? string.Empty; RequestRedraw(); }
        }

        public FontStyle CellB2Style {
            get { return _cellB2Style; }
            set { _cellB2Style = value; RequestRedraw(); }
        }

        public string CellB3 {
            get { return _cellB3; }
            set { _cellB3 = value ?? string.Empty; RequestRedraw(); }
        }

        public FontStyle CellB3Style {
            get { return _cellB3Style; }
            set { _cellB3Style = value; RequestRedraw(); }
        }

        public string CellE0 {
            get { return _cellE0; }
            set { _cellE0 = value ?? string.Empty; RequestRedraw(); }
        }

        public FontStyle CellE0Style {
            get { return _cellE0Style; }
            set { _cellE0Style = value; RequestRedraw(); }
        }

        public string CellE1 {
            get { return _cellE1; }
            set { _cellE1 = value ?? string.Empty; RequestRedraw(); }
        }

        public FontStyle CellE1Style {
            get { return _cellE1Style; }
            set { _cellE1Style = value; RequestRedraw(); }
        }

        public string CellE2 {
            get { return _cellE2; }
            set { _cellE2 = value ?? string.Empty; RequestRedraw(); }
        }

        public FontStyle CellE2Style {
            get { return _cellE2Style; }
            set { _cellE2Style = value; RequestRedraw(); }
        }

        public string CellF0 {
            get { return _cellF0; }
            set { _cellF0 = value ?? string.Empty; RequestRedraw(); }
        }

        public FontStyle CellF0Style {
            get { return _cellF0Style; }
            set { _cellF0Style = value; RequestRedraw(); }
        }

        public string CellF1 {
            get { return _cellF1; }
            set { _cellF1 = value ?? string.Empty; RequestRedraw(); }
        }

        public FontStyle CellF1Style {
            get { return _cellF1Style; }
            set { _cellF1Style = value; RequestRedraw(); }
        }

        public string CellF2 {
            get { return _cellF2; }
            set { _cellF2 = value ?? string.Empty; RequestRedraw(); }
        }

        public FontStyle CellF2Style {
            get { return _cellF2Style; }
            set { _cellF2Style = value; RequestRedraw(); }
        }

        public string CellG0 {
            get { return _cellG0; }
            set { _cellG0 = value ?? string.Empty; RequestRedraw(); }
        }

        public FontStyle CellG0Style {
            get { return _cellG0Style; }
            set { _cellG0Style = value; RequestRedraw(); }
        }

        public string CellG1 {
            get { return _cellG1; }
            set { _cellG1 = value ?? string.Empty; RequestRedraw(); }
        }

        public FontStyle CellG1Style {
            get { return _cellG1Style; }
            set { _cellG1Style = value; RequestRedraw(); }
        }

        public string CellG2 {
            get { return _cellG2; }
            set { _cellG2 = value ?? string.Empty; RequestRedraw(); }
        }

        public FontStyle CellG2Style {
            get { return _cellG2Style; }
            set { _cellG2Style = value; RequestRedraw(); }
        }

        public string CellAB {
            get { return _cellAB; }
            set { _cellAB = value ?? string.Empty; RequestRedraw(); }
        }

        public FontStyle CellABStyle {
            get { return _cellABStyle; }
            set { _cellABStyle = value; RequestRedraw(); }
        }

        /// <summary>Shows the selected input in CellA0 and the RF or I/Q connector in CellB0.</summary>
        protected virtual void InputChanged(object sender, EventArgs e) {
            if (m_inputPort == null)
                return;
            CellA0 = "Input: " + m_inputPort.FormattedValue;
            IEnumParameter connector = m_bbiqInput != null && Convert.ToString(m_inputPort.Value).IndexOf("IQ", StringComparison.OrdinalIgnoreCase) >= 0 ? m_bbiqInput : m_rfInput;
            CellB0 = connector == null ? string.Empty : connector.FormattedValue;
        }

        /// <summary>The selected input (the "Input Port" parameter the bar follows); RF when the bar has none.</summary>
        protected Agilent.SA.Types.SignalInput InputPort {
            get { return m_inputPort == null ? Agilent.SA.Types.SignalInput.RF : (Agilent.SA.Types.SignalInput)m_inputPort.Value; }
        }

        protected virtual void InputPortChanged(object sender, EventArgs e) {
            InputChanged(sender, e);
        }

        protected virtual void RfInputChanged(object sender, EventArgs e) {
            InputChanged(sender, e);
        }

        protected virtual void BbiqInputChanged(object sender, EventArgs e) {
            InputChanged(sender, e);
        }

        /// <summary>Attenuation cell; each bar writes its own.</summary>
        protected virtual void AttenChanged(object sender, EventArgs e) {
        }

        private string[,] Grid() {
            return new string[,] {
                { _cellA0, _useCellA1A2A3 ? _cellA1A2A3 : _cellA1, _useCellA1A2A3 ? null : _cellA2, _useCellA1A2A3 ? null : _cellA3 },
                { _cellB0, _useCellB1B2B3 ? _cellB1B2B3 : _cellB1, _useCellB1B2B3 ? null : _useCellB2B3 ? _cellB2B3 : _cellB2, _useCellB1B2B3 || _useCellB2B3 ? null : _cellB3 },
                { _cellE0, _cellE1, _cellE2, null },
                { _cellF0, _cellF1, _cellF2, null },
                { _cellG0, _cellG1, _cellG2, null },
            };
        }

        private FontStyle[,] Styles() {
            return new FontStyle[,] {
                { _cellA0Style, _useCellA1A2A3 ? _cellA1A2A3Style : _cellA1Style, _cellA2Style, _cellA3Style },
                { _cellB0Style, _useCellB1B2B3 ? _cellB1B2B3Style : _cellB1Style, _useCellB2B3 ? _cellB2B3Style : _cellB2Style, _cellB3Style },
                { _cellE0Style, _cellE1Style, _cellE2Style, FontStyle.Regular },
                { _cellF0Style, _cellF1Style, _cellF2Style, FontStyle.Regular },
                { _cellG0Style, _cellG1Style, _cellG2Style, FontStyle.Regular },
            };
        }

        public void RequestRedraw() {
            if (IsHandleCreated && !IsDisposed)
                BeginInvoke((MethodInvoker)Invalidate);
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            if (_barState == MeasBarState.Closed)
                return;
            System.Drawing.Graphics g = e.Graphics;
            string[,] grid = Grid();
            FontStyle[,] styles = Styles();
            int cols = grid.GetLength(0) + (UseCellAB ? 1 : 0);
            float colW = (float)Width / cols;
            float rowH = System.Math.Max(10f, Height / 4f);
            using (Brush b = new SolidBrush(ForeColor))
            using (StringFormat oneLine = new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.None }) {
                for (int c = 0; c < grid.GetLength(0); c++) {
                    for (int r = 0; r < 4; r++) {
                        string t = grid[c, r];
                        // A cell that the bar draws itself (its own DrawCell<cell>) is left to it.
                        if (string.IsNullOrEmpty(t) || GetType().GetMethod("DrawCell" + "ABEFG"[c] + r, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) != null)
                            continue;
                        // One line a cell, cut at its column's edge; a cell under one of the bar's own
                        // controls (a trace and detector box) is drawn right of it.
                        RectangleF cell = new RectangleF(c * colW, r * rowH, colW, rowH);
                        foreach (Control child in Controls)
                            if (child != _activeFunction && child.Visible && cell.IntersectsWith(child.Bounds))
                                cell.X = System.Math.Max(cell.X, child.Right);
                        using (Font f = new Font(Font, styles[c, r]))
                            g.DrawString(t, f, b, cell, oneLine);
                    }
                }
                if (UseCellAB && _cellAB.Length > 0) {
                    using (Font f = new Font(Font, _cellABStyle))
                        g.DrawString(_cellAB, f, b, (cols - 1) * colW, 0);
                }
            }
        }

        /// <summary>The alignment a derived bar draws its own cells with.</summary>
        protected StringFormat _sf = new StringFormat();

        /// <summary>Draws a derived bar's cell: its text in rect, in colour, with font and format.</summary>
        protected void DrawCell(Graphics g, string text, Font font, StringFormat format, Color color, RectangleF rect) {
            using (SolidBrush brush = new SolidBrush(color))
                g.DrawString(text ?? string.Empty, font, brush, rect, format);
        }

        /// <summary>Adds the bar's own value-changed handlers (the framework's bar has none of its own).</summary>
        protected void InitializeEvents() {
        }

        /// <summary>Removes the bar's own value-changed handlers; called once when the bar is disposed.</summary>
        protected virtual void UnInitializeEvents() {
        }

        protected override void Dispose(bool disposing) {
            if (disposing) UnInitializeEvents();
            base.Dispose(disposing);
        }
    }
}
