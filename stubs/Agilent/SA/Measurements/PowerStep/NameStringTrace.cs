// Stand-in for the host's power step name of the result trace array in the measurement's dictionary.
namespace Agilent.SA.Measurements.PowerStep {
    public static class NameStringTrace {
        public const string TraceArray = "TraceArray";
    }
}
