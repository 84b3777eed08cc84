// Stand-in for the host's MarkerTraceType_GsmEdge: the traces a GSM/EDGE power vs time marker can be on.
namespace Agilent.SA.Measurements.PvT {
    public enum MarkerTraceType_GsmEdge {
        RFEnvelope,
        MaxHold,
        MinHold,
        UpperMask,
        LowerMask,
    }
}
