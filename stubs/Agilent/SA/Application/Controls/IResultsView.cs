// Stand-in for the host's IResultsView: a results view that result controls are placed in.
namespace Agilent.SA.Application.Controls {
    public interface IResultsView {
    }
}
