// Stand-in for the host's summary (SAM) table grid: a grid that scrolls its rows by line and by page.
namespace Agilent.SA.Graph.SAM {
    public class SAMGrid : SourceGrid.Grid {
        private int PageRows { get { return System.Math.Max(1, Height / RowHeight - 1); } }

        public void CustomScrollLineDown() { ScrollTo(FirstShownRow + 1); }
        public void CustomScrollLineUp() { ScrollTo(FirstShownRow - 1); }
        public void CustomScrollPageDown() { ScrollTo(FirstShownRow + PageRows); }
        public void CustomScrollPageUp() { ScrollTo(FirstShownRow - PageRows); }

        private void ScrollTo(int row) {
            FirstShownRow = System.Math.Max(1, System.Math.Min(row, RowsCount - 1));
            Invalidate();
        }
    }
}
