// Stand-in for the host's SoftFunctionPosition choices of the DisturbanceAnalyzer measurement: the members its panels name.
namespace Agilent.SA.Measurements.DisturbanceAnalyzer {
    public enum SoftFunctionPosition {
        Position0,
        Position1,
        Position2,
        Position3,
        Position4,
        Position5,
        Position6,
    }
}
