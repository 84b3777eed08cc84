namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// A paging request on a demodulated bits table: a page back or on, a row up or down, the
    /// first or the last page. The panels set it, the tables read it under their own names.
    /// </summary>
    public enum PagingType
    {
        Previous,
        Next,
        ScrollUp,
        ScrollDown,
        First,
        Last,
        Prev = Previous,
        PageUp = Previous,
        PAGE_UP = Previous,
        PageDown = Next,
        PAGE_DN = Next,
        StepUp = ScrollUp,
        RowUp = ScrollUp,
        LINE_UP = ScrollUp,
        StepDown = ScrollDown,
        RowDown = ScrollDown,
        LINE_DN = ScrollDown,
        Top = First,
        TOP = First,
        PageTop = First,
        Bottom = Last,
        BOTTOM = Last,
        PageBottom = Last,
    }
}
