// Stand-in for the host's ACP parameter names that the screen reads by constant.
namespace Agilent.SA.Measurements.Acpr {
    public static class AcprNameStrings {
        public const string SelectedTrace = "AcpSelectedTrace";
        public const string TraceUpdateArray = "AcpTraceUpdateArray";
        public const string TraceVisibleArray = "AcpTraceVisibleArray";
    }
}
