// Stand-in for the grid library's row event data: the row an event is about.
using System;

namespace SourceGrid {
    public class RowEventArgs : EventArgs {
        public RowEventArgs(int row) {
            Row = row;
        }

        public int Row { get; private set; }
    }
}
