// Stand-in for the host's ITraceViewList: the measurement's traces (0-based), the active one (1-based) and the trace drawn highlighted.
namespace Agilent.SA.Measurements.VSA {
    public interface ITraceViewList {
        ITraceView this[int index0] { get; }
        int Count { get; }
        /// <summary>The number of traces (Count).</summary>
        int Length { get; }
        int ActiveTrace { get; }
        /// <summary>The trace (1-based) drawn highlighted while a menu chooses it; -1 for none.</summary>
        int DrawTraceNumber { get; set; }
    }
}
