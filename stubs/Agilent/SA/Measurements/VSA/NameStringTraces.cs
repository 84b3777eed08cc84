// Stand-in for the host's VSA name strings: the data-dictionary keys of the trace-set settings and actions.
namespace Agilent.SA.Measurements.VSA {
    public static class NameStringTraces {
        public const string ActiveTrace = "ActiveTrace";
        public const string DisplayAllLines = "DisplayAllLines";
        public const string ZoomWindow = "ZoomWindow";
    }
}
