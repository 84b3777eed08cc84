// Stand-in for the host's MarkerTraceType_WiMAX: the traces a WiMAX power vs time marker can be on.
namespace Agilent.SA.Measurements.PvT {
    public enum MarkerTraceType_WiMAX {
        RFEnvelope,
        MaxHold,
        MinHold,
        UpperMask,
        LowerMask,
    }
}
