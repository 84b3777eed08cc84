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

        public CellGridDisplay(string[] rowNames, int columns) {
            BackColor = Color.Black;
            _table.BackColor = Color.Black;
            _table.ColumnCount = columns + 1;
            _table.RowCount = rowNames.Length;
            ChanColLabel = new Label[rowNames.Length];
            _cells = new Label[rowNames.Length, columns];
            for (int row = 0; row < rowNames.Length; row++) {
                ChanColLabel[row] = NewLabel(rowNames[row]);
                _table.Controls.Add(ChanColLabel[row], 0, row);
                for (int col = 0; col < columns; col++) {
                    _cells[row, col] = NewLabel("");
                    _table.Controls.Add(_cells[row, col], col + 1, row);
                }
            }
            Controls.Add(_table);
        }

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
