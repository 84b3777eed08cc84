// Stand-in for the host's trace name strings: the data-dictionary key of the number of traces.
namespace Agilent.SA.Measurements.VSA {
    public static class NameStringTrace {
        public const string NumTraces = "NumTraces";
    }
}
