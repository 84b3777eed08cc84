// Stand-in for the host's IResultControl: a result window of a results view.
namespace Agilent.SA.Application.Controls {
    public interface IResultControl {
        string ResultName { get; }
        int NextWindowOrder { get; }
        void ShowOutline();
    }
}
