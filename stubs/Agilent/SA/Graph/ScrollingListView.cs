// Stand-in for the host's scrolling result tables: a list whose rows the table keys move through
// (a line or a page up or down, the first or the last page).
using System;
using System.Windows.Forms;
using MScrollType = Agilent.SA.Measurements.ScrollType;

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

        public void Scroll(MScrollType how) {
            int last = Math.Max(0, Items.Count - 1);
            switch (how) {
                case MScrollType.ScrollUp: case MScrollType.Prev_Line: case MScrollType.StepUp: case MScrollType.LineUp: FirstRow--; break;
                case MScrollType.ScrollDown: case MScrollType.Next_Line: case MScrollType.StepDown: case MScrollType.LineDown: FirstRow++; break;
                case MScrollType.PreviousPage: case MScrollType.PrevPage: case MScrollType.Prev_Page: case MScrollType.PageUp: FirstRow -= PageRows; break;
                case MScrollType.NextPage: case MScrollType.Next_Page: case MScrollType.PageDown: FirstRow += PageRows; break;
                case MScrollType.FirstPage: case MScrollType.First: case MScrollType.Top: FirstRow = 0; break;
                case MScrollType.LastPage: case MScrollType.Last: case MScrollType.Bottom: FirstRow = last; break;
            }
            FirstRow = Math.Max(0, Math.Min(last, FirstRow));
            // The list scrolls to the row only where a row fits (mono's list view cannot scroll a list shorter than a row).
            if (Items.Count > 0 && GetItemRect(FirstRow).Height < ClientSize.Height)
                EnsureVisible(FirstRow);
        }

        /// <summary>Moves as a graph's table key asks (a line or a page up or down, the top or the bottom).</summary>
        public void Scroll(Agilent.SA.Graph.ScrollType how) {
            Scroll(how == Agilent.SA.Graph.ScrollType.ScrollUp ? MScrollType.ScrollUp : how == Agilent.SA.Graph.ScrollType.ScrollDown ? MScrollType.ScrollDown
                : how == Agilent.SA.Graph.ScrollType.ScrollUpPage ? MScrollType.PrevPage : how == Agilent.SA.Graph.ScrollType.ScrollDownPage ? MScrollType.NextPage
                : how == Agilent.SA.Graph.ScrollType.ScrollTop ? MScrollType.Top : MScrollType.Bottom);
        }
    }
}
