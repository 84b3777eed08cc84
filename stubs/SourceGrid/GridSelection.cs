// Stand-in for the grid library's selection: the focused row, and the event raised when a row gets the focus.
namespace SourceGrid {
    public class GridSelection {
        private readonly Grid _grid;

        public GridSelection(Grid grid) {
            _grid = grid;
            ActivePosition = new Position(-1, -1);
        }

        public Position ActivePosition { get; private set; }

        public event RowEventHandler FocusRowEntered;

        public void FocusRow(int row) {
            if (row < 0 || row >= _grid.RowsCount)
                return;
            ActivePosition = new Position(row, 0);
            FocusRowEntered?.Invoke(this, new RowEventArgs(row));
            _grid.Invalidate();
        }
    }
}
