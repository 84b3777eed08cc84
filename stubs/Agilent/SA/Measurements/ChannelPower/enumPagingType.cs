// Stand-in for the host's paging requests of the digital video channel power screens' failed point table (the scroll menu's keys).
namespace Agilent.SA.Measurements.ChannelPower {
    public enum enumPagingType {
        None,
        PageUp,
        PageDown,
        LineUp,
        LineDown,
        Home,
        End,
        enumScrollMenu,
        Idle = None,
        PrevPage = PageUp,
        NextPage = PageDown,
        ScrollUp = LineUp,
        ScrollDown = LineDown,
        FirstPage = Home,
        LastPage = End,
        TopOfList = Home,
        EndOfList = End,
    }
}
