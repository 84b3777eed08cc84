// Stand-in for the host's WindowEventHandler: the handler of a results view's window events.
namespace Agilent.SA.Application.Controls {
    public delegate void WindowEventHandler(object sender, WindowEventArgs e);
}
