// Stand-in for the host's EDGE EVM test condition: the limits of normal or extreme conditions.
namespace Agilent.SA.Measurements.EdgeEvm {
    public enum TestConditionType {
        Normal,
        Extreme,
    }
}
