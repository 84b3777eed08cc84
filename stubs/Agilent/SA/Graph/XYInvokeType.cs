// Stand-in for the host graph's XYInvokeType: flags that mark which scale change a control is making itself, so its own change events are ignored.
namespace Agilent.SA.Graph {
    [System.Flags]
    public enum XYInvokeType {
        XChanged = 1,
        YChanged = 2,
        XAutoChanged = 4,
        YAutoChanged = 8,
        AutoChanged = 16,
    }
}
