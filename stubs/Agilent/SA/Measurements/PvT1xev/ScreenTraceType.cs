// Stand-in for the host's 1xEV-DO power vs time graph traces: the index of each trace in the graph (envelope, holds, mask limits, burst search threshold).
namespace Agilent.SA.Measurements.PvT1xev {
    public enum ScreenTraceType {
        Data,
        MaxHold,
        MinHold,
        MaxLimit,
        MinLimit,
        Threshold,
    }
}
