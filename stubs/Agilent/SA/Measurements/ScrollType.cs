// Stand-in for the host's ScrollType: how a scrolling table or list moves.
namespace Agilent.SA.Measurements {
    public enum ScrollType {
        Prev_Line,
        Next_Line,
        Prev_Page,
        Next_Page,
        First,
        Last,
        ScrollDown,
        ScrollFirstPage,
        ScrollLastPage,
        ScrollNext,
        ScrollPrev,
        ScrollUp,
        PrevPage,
        NextPage,
        FirstPage,
        LastPage,
        Bottom,
        PageDown,
        PageUp,
        StepDown,
        StepUp,
        Top,
    }
}
