// Stand-in for the host's WindowState: the size of the application's window.
namespace Agilent.SA.Types {
    public enum WindowState {
        Large,
        Small,
        Minimized,
        Normal,
    }
}
