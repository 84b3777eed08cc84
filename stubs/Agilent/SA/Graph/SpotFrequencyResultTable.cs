// Stand-in for the host's spot frequency result table: the 101 readings of the result trace, one
// a row (reading number and value, a Double.MinValue reading shown as "---"), whole rows in as many columns as
// the pane holds, the selected row marked and kept in view, in the colours of the chosen theme.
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
            // Whole rows only, in as many columns as the width holds (each as wide as the widest row); while the rows do
            // not all fit, the first row shown keeps the selected row in view.
            int line = Font.Height + 2, perColumn = Math.Max(1, Height / line);
            int columnWidth = 8;
            for (int row = 0; row < _trace.Length; row++)
                columnWidth = Math.Max(columnWidth, (int)e.Graphics.MeasureString(RowText(row), Font).Width + 12);
            int shown = perColumn * Math.Max(1, Width / columnWidth);
            int first = _selected >= shown ? _selected - shown + 1 : 0;
            using (Brush text = new SolidBrush(ForeColor))
            using (Brush mark = new SolidBrush(Color.FromArgb(80, 80, 160))) {
                for (int row = first; row < _trace.Length && row < first + shown; row++) {
                    int x = (row - first) / perColumn * columnWidth, y = (row - first) % perColumn * line;
                    if (row == _selected) e.Graphics.FillRectangle(mark, x, y, columnWidth, line);
                    e.Graphics.DrawString(RowText(row), Font, text, x + 4, y);
                }
            }
        }
    }
}
