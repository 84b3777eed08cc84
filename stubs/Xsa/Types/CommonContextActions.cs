// Stand-in for the host's context actions: the numbers of the actions a soft panel offers in a result's context menu.
namespace Xsa.Types {
    public enum CommonContextActions {
        Bandwidth = 1,
        Traces,
        Pause,
        Cont,
        Scale,
        CodeSpanMin,
        CodeSpanMax,
        CodeSpanExpand,
    }
}
