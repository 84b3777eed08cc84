// Stand-in for the host's splitter index: which window of a splitter layout is active.
namespace Agilent.SA.Application.Controls {
    public enum SplitterIndex {
        Splitter0,
        Splitter1,
        Splitter2,
    }
}
