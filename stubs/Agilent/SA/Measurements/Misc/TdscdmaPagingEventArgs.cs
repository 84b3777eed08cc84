// Stand-in for the host's TD-SCDMA paging event: which paging key (page up, down, previous, next, top, bottom) was pressed on a summary table.
using System;

namespace Agilent.SA.Measurements.Misc {
    public class TdscdmaPagingEventArgs : EventArgs {
        public enum PagingType {
            PAGE_UP,
            PAGE_DWON,
            PREVIOUS,
            NEXT,
            TOP,
            BOTTOM,
            // The paging keys' names: a page up or down, one row up or down, the first or last page.
            Prev = PAGE_UP,
            Next = PAGE_DWON,
            ScrollUp = PREVIOUS,
            ScrollDown = NEXT,
            FirstPage = TOP,
            LastPage = BOTTOM,
            Btm = TOP,
            End = BOTTOM,
            Home = TOP,
            PageDown = PAGE_DWON,
            PageUp = PAGE_UP,
            DrumDown = NEXT,
            DrumUp = PREVIOUS,
            Previous = PAGE_UP,
            Scroll_Up = PREVIOUS,
            Scroll_Down = NEXT,
        }

        public TdscdmaPagingEventArgs(PagingType paging) {
            Paging = paging;
        }

        public PagingType Paging { get; private set; }
        /// <summary>The paging key pressed, under the name the result tables read.</summary>
        public PagingType PagingTypeValue { get { return Paging; } }
    }
}
