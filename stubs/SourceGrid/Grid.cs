// Stand-in for the grid library's grid: a WinForms control of rows and columns of cells that draws their values as text.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SourceGrid {
    public class Grid : Control {
        private readonly List<GridCell[]> _rows = new List<GridCell[]>();

        public Grid() {
            Columns = new GridColumns(this);
            Rows = new GridRows(this);
            Selection = new GridSelection(this);
            RowHeight = 20;
        }

        public GridColumns Columns { get; private set; }
        public GridRows Rows { get; private set; }
        public GridSelection Selection { get; private set; }
        public int RowHeight { get; set; }
        /// <summary>The first row drawn below the header row.</summary>
        public int FirstShownRow { get; set; } = 1;

        public int ColumnsCount {
            get { return Columns.Count; }
            set {
                while (Columns.Count < value) Columns.Add(new GridColumn());
                while (Columns.Count > value) Columns.RemoveAt(Columns.Count - 1);
                for (int i = 0; i < _rows.Count; i++) {
                    GridCell[] cells = _rows[i];
                    System.Array.Resize(ref cells, value);
                    _rows[i] = cells;
                }
            }
        }

        public int RowsCount {
            get { return _rows.Count; }
            set {
                while (_rows.Count < value) _rows.Add(new GridCell[Columns.Count]);
                if (_rows.Count > value) _rows.RemoveRange(value, _rows.Count - value);
            }
        }

        /// <summary>
        /// Reading a position that holds no cell creates and stores an empty cell here, so this
        /// indexer never gives null; in the SourceGrid library, reading such a position gives null,
        /// and the indexer also has a setter for placing cells, which this stub lacks.
        /// </summary>
        public GridCell this[int row, int column] {
            get {
                if (_rows[row][column] == null)
                    _rows[row][column] = new GridCell();
                return _rows[row][column];
            }
        }

        internal void RemoveRows(int start, int count) {
            _rows.RemoveRange(start, count);
        }

        public void AutoSizeCells() {
            for (int column = 0; column < Columns.Count; column++)
                Columns.AutoSizeColumn(column);
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            int y = 0;
            for (int row = 0; row < _rows.Count && y < Height; row++) {
                if (row > 0 && (row < FirstShownRow || !Rows.IsRowVisible(row)))
                    continue;
                int x = 0;
                for (int column = 0; column < Columns.Count; column++) {
                    if (!Columns[column].Visible)
                        continue;
                    Rectangle cell = new Rectangle(x, y, Columns[column].Width, RowHeight);
                    if (row == Selection.ActivePosition.Row)
                        e.Graphics.FillRectangle(SystemBrushes.Highlight, cell);
                    e.Graphics.DrawRectangle(Pens.Gray, cell);
                    object value = _rows[row][column] == null ? null : _rows[row][column].Value;
                    // A check cell (a flag) reads On or Off.
                    if (value is bool)
                        value = (bool)value ? "On" : "Off";
                    if (value != null)
                        TextRenderer.DrawText(e.Graphics, value.ToString(), Font, cell, ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
                    x += Columns[column].Width;
                }
                y += RowHeight;
            }
        }
    }
}
