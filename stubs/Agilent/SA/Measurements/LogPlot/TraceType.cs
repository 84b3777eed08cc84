// Stand-in for the host's log plot trace types: what a trace of the log plot shows.
namespace Agilent.SA.Measurements.LogPlot {
    public enum TraceType {
        Raw,
        Overlay,
        RefP,
        Blank,
        Average = Overlay,
        Ref = RefP,
    }
}
