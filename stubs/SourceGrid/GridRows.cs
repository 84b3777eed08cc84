// Stand-in for the grid library's rows of a grid: counted, hidden or shown, removed in ranges.
using System.Collections.Generic;

namespace SourceGrid {
    public class GridRows {
        private readonly Grid _grid;
        private readonly HashSet<int> _hidden = new HashSet<int>();

        public GridRows(Grid grid) {
            _grid = grid;
        }

        public int Count { get { return _grid.RowsCount; } }

        public bool IsRowVisible(int row) { return !_hidden.Contains(row); }
        public void HideRow(int row) { _hidden.Add(row); }
        public void ShowRow(int row) { _hidden.Remove(row); }

        /// <summary>
        /// Removal makes every remaining row visible again here; SourceGrid rows keep their own
        /// visibility.
        /// </summary>
        public void RemoveRange(int start, int count) {
            _grid.RemoveRows(start, count);
            _hidden.Clear();
        }

        public void SuspendLayout() { _grid.SuspendLayout(); }
        public void ResumeLayout() { _grid.ResumeLayout(); }
    }
}
