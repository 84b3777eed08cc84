// Stand-in for the grid library's columns of a grid: indexed, enumerable, sized to their cells' text.
using System.Collections.Generic;
using System.Windows.Forms;

namespace SourceGrid {
    public class GridColumns : List<GridColumn> {
        private readonly Grid _grid;

        public GridColumns(Grid grid) {
            _grid = grid;
        }

        public void AutoSizeColumn(int column) {
            int width = 20;
            for (int row = 0; row < _grid.RowsCount; row++) {
                object value = _grid[row, column].Value;
                if (value != null)
                    width = System.Math.Max(width, TextRenderer.MeasureText(value.ToString(), _grid.Font).Width + 6);
            }
            this[column].Width = width;
        }
    }
}
