// Stand-in for the host's WhichTrace enum: the choices the code names.
namespace Keysight.SA.Data {
    public enum WhichTrace {
        // Trace n is n - 1: the panels convert the 1-based selected trace by casting it less one.
        Trace1,
        Trace2,
        Trace3,
        Trace4,
        Trace5,
        Trace6,
        SecondScreen,
        ThirdScreen
    }
}
