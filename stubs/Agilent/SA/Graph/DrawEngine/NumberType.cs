// Stand-in for the host's NumberType enum: how axis numbers are written.
namespace Agilent.SA.Graph.DrawEngine {
    public enum NumberType {
        Auto,
        General,
        Int,
        Linear,
        Numeric,
        Floating,
        RealNumber,
        AUTO,
        AutoRange,
        DEFAULT,
        Default,
        Engineering,
        Float,
        GENERIC,
        GeneralNumeric,
        Normal,
        NumberTypeScientific,
        NumberType_Float,
        Scientific,
        Set,
        TRACE_VALUE,
        Unit,
    }
}
