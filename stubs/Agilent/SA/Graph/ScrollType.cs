// Stand-in for the host's graph ScrollType: how a graph's scrolling table moves (a line or a page, to the top or bottom).
namespace Agilent.SA.Graph {
    public enum ScrollType {
        ScrollUp, ScrollDown, ScrollUpPage, ScrollDownPage, ScrollTop, ScrollBottom,
    }
}
