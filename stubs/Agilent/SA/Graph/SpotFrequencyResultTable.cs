// Stand-in for the host's spot frequency result table: the 101 readings of the result trace, one
// a row (reading number and value, a Double.MinValue reading shown as "---"), the selected row
// marked, in the colours of the chosen theme.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class SpotFrequencyResultTable : Control {
        private double[] _trace = new double[0];
        private int _selected = -1;

        public SpotFrequencyResultTable() {
            DoubleBuffered = true;
            BackColor = Color.Black;
            ForeColor = Color.White;
        }

        /// <summary>The readings shown, one a row.</summary>
        public double[] ResultTrace {
            get { return _trace; }
            set { _trace = value ?? new double[0]; }
        }

        /// <summary>The row (from 0) marked as selected.</summary>
        public int SelectedRow { get { return _selected; } }

        public void SelectRow(int row) {
            _selected = row;
            Invalidate();
        }

        /// <summary>The text of a row as drawn.</summary>
        public string RowText(int row) {
            double v = _trace[row];
            return (row + 1) + "  " + (v == double.MinValue || double.IsNaN(v) ? "---" : v.ToString("F2") + " dBc/Hz");
        }

        public void ChangeTheme(ColorThemes.Type theme) {
            bool light = theme == ColorThemes.Type.Light || theme == ColorThemes.Type.Print;
            BackColor = light ? Color.White : Color.Black;
            ForeColor = light ? Color.Black : Color.White;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            int line = Font.Height + 2;
            int first = _selected >= 0 ? Math.Max(0, _selected - Height / line / 2) : 0;
            using (Brush text = new SolidBrush(ForeColor))
            using (Brush mark = new SolidBrush(Color.FromArgb(80, 80, 160))) {
                for (int row = first, y = 0; row < _trace.Length && y < Height; row++, y += line) {
                    if (row == _selected) e.Graphics.FillRectangle(mark, 0, y, Width, line);
                    e.Graphics.DrawString(RowText(row), Font, text, 4, y);
                }
            }
        }
    }
}
