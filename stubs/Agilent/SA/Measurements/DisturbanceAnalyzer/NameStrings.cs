// Stand-in for the disturbance analyzer measurement's parameter names that its result displays look up.
namespace Agilent.SA.Measurements.DisturbanceAnalyzer {
    public static class NameStrings {
        public const string TraceState = "TraceState";
        public const string YAxisUnit = "Y Axis Unit";
    }
}
