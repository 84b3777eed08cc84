// Stand-in for the host's TraceType enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum TraceType {
        Normal,
        Average,
        ClearWrite,
        MaxHold,
        MinHold,
        TraceTypeClearWrite,
        Clearwrite,
        Maxhold,
        Minhold,
        MaximumHold,
        AvgHold,
        Write,
        Clear,
        Max,
        MinimumHold,
    }
}
