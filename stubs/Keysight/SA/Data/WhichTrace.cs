// Stand-in for the host's WhichTrace enum: the choices the code names.
namespace Keysight.SA.Data {
    public enum WhichTrace {
        ThirdScreen,
        SecondScreen,
        Trace1,
        Trace3,
        Trace2,
        Trace4,
        Trace5,
        Trace6
    }
}
