// Stand-in for the host's ACP trace types: how each of the screen's traces is updated.
namespace Agilent.SA.Measurements.Acpr {
    public enum TraceType {
        ClearWrite,
        Average,
        MaxHold,
        MinHold,
    }
}
