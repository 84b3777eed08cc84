// Stand-in for the host's ResultWindowMode: the window of a layout that a results view makes active (the first is 1).
namespace Agilent.SA.Application.Controls {
    public enum ResultWindowMode {
        Window1 = 1,
        Window2,
    }
}
