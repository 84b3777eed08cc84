// Stand-in for the host's trace indices of a channel power graph (ChpTraceType).
namespace Agilent.SA.Enums {
    public enum ChpTraceType {
        SpectrumTrace,
        ShouderAttenTrace,
    }
}
