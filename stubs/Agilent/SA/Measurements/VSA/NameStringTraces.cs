// Stand-in for the host's trace-set name strings: the data-dictionary key of the active trace.
namespace Agilent.SA.Measurements.VSA {
    public static class NameStringTraces {
        public const string ActiveTrace = "ActiveTrace";
    }
}
