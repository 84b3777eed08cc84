// Stand-in for the host's TraceSelectionAxisType enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum TraceSelectionAxisType {
        Frequency,
        Time,
        TraceNumber
    }
}
