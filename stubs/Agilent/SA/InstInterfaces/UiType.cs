// Stand-in for the host's UiType enum: the user interface kinds.
namespace Agilent.SA.InstInterfaces {
    public enum UiType {
        WinForms,
        Wpf,
    }
}
