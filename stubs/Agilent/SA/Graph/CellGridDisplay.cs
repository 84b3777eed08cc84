// Stand-in for the host's numeric result grids (the MIMO summaries and channel matrix): a table of
// text cells with a row header label for each row, laid out plainly; the presentation writes the cells.
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class CellGridDisplay : MetricsDisplayBase {
        private readonly Label[,] _cells;
        private readonly TableLayoutPanel _table = new TableLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };

        /// <summary>The row header labels, one for each row of cells.</summary>
        public Label[] ChanColLabel { get; }

        public CellGridDisplay(string[] rowNames, int columns) : this(rowNames, columns, false) {
        }

        /// <summary>A grid with, where headed, a line of column headings (ColumnHeadings) above its rows.</summary>
        protected CellGridDisplay(string[] rowNames, int columns, bool headed) {
            BackColor = Color.Black;
            _table.BackColor = Color.Black;
            _table.ColumnCount = columns + 1;
            int top = headed ? 1 : 0;
            _table.RowCount = rowNames.Length + top;
            ChanColLabel = new Label[rowNames.Length];
            ColumnHeadings = new Label[headed ? columns : 0];
            for (int col = 0; col < ColumnHeadings.Length; col++) {
                ColumnHeadings[col] = NewLabel("");
                _table.Controls.Add(ColumnHeadings[col], col + 1, 0);
            }
            _cells = new Label[rowNames.Length, columns];
            for (int row = 0; row < rowNames.Length; row++) {
                ChanColLabel[row] = NewLabel(rowNames[row]);
                _table.Controls.Add(ChanColLabel[row], 0, row + top);
                for (int col = 0; col < columns; col++) {
                    _cells[row, col] = NewLabel("");
                    _table.Controls.Add(_cells[row, col], col + 1, row + top);
                }
            }
            Controls.Add(_table);
        }

        /// <summary>The column headings of a headed grid.</summary>
        protected Label[] ColumnHeadings { get; }

        protected Label NewLabel(string text) {
            return new Label { Text = text, ForeColor = MetricsTextColor, AutoSize = true };
        }

        protected Label Cell(int row, int col) {
            return _cells[row, col];
        }

        public int Rows { get { return _cells.GetLength(0); } }
        public int Columns { get { return _cells.GetLength(1); } }

        /// <summary>Shows the cells' texts again.</summary>
        public virtual void DrawResults() {
            Invalidate(true);
        }
    }
}
