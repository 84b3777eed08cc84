// Stand-in for the host's scrolling result tables: a list whose rows the table keys move through
// (a line or a page up or down, the first or the last page).
using System;
using System.Windows.Forms;
using Agilent.SA.Measurements;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class ScrollingListView : ListView {
        public ScrollingListView() {
            View = System.Windows.Forms.View.Details;
            FullRowSelect = true;
            Dock = DockStyle.Fill;
        }

        /// <summary>The first row shown.</summary>
        public int FirstRow { get; private set; }

        private int PageRows { get { return Math.Max(1, ClientSize.Height / Math.Max(1, Font.Height + 4) - 1); } }

        public void Scroll(ScrollType how) {
            int last = Math.Max(0, Items.Count - 1);
            switch (how) {
                case ScrollType.ScrollUp: case ScrollType.Prev_Line: case ScrollType.StepUp: FirstRow--; break;
                case ScrollType.ScrollDown: case ScrollType.Next_Line: case ScrollType.StepDown: FirstRow++; break;
                case ScrollType.PreviousPage: case ScrollType.PrevPage: case ScrollType.Prev_Page: case ScrollType.PageUp: FirstRow -= PageRows; break;
                case ScrollType.NextPage: case ScrollType.Next_Page: case ScrollType.PageDown: FirstRow += PageRows; break;
                case ScrollType.FirstPage: case ScrollType.First: case ScrollType.Top: FirstRow = 0; break;
                case ScrollType.LastPage: case ScrollType.Last: case ScrollType.Bottom: FirstRow = last; break;
            }
            FirstRow = Math.Max(0, Math.Min(last, FirstRow));
            if (Items.Count > 0)
                EnsureVisible(FirstRow);
        }
    }
}
