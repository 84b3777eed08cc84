// Stand-in for the host's IResultsView: a view of result windows, one of them the current (selected) window.
namespace Agilent.SA.Application.Controls {
    public interface IResultsView {
        IResultControl CurrentWindow { get; }
    }
}
