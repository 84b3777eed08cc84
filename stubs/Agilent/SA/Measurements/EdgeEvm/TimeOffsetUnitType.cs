// Stand-in for the host's EDGE EVM time offset unit: the T0 and AM/PM offsets in seconds or in symbols.
namespace Agilent.SA.Measurements.EdgeEvm {
    public enum TimeOffsetUnitType {
        Time,
        Symbols,
        Second = Time,
    }
}
