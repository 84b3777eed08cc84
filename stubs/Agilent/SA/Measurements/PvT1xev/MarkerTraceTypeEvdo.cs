// Stand-in for the host's 1xEV-DO power vs time marker traces: the trace a marker stands on, in the graph's trace order.
namespace Agilent.SA.Measurements.PvT1xev {
    public enum MarkerTraceTypeEvdo {
        Average,
        MaxHold,
        MinHold,
        UpperMask,
        LowerMask,
    }
}
