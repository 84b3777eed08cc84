// Stand-in for the grid library's cell position: a row and a column.
namespace SourceGrid {
    public struct Position {
        public Position(int row, int column) {
            Row = row;
            Column = column;
        }

        public int Row { get; private set; }
        public int Column { get; private set; }
    }
}
