// Stand-in for the host's monitor spectrum parameter names: the dictionary names the monitor spectrum views and panels read.
namespace Agilent.SA.Measurements.MonitorSpectrum {
    public static class NameStrings {
        public const string AutoScale = "AutoScale";
        public const string DetectorArray = "Detector";
        public const string DetectorAutoArray = "Detector Auto";
        public const string MarkerBandLeft = "MarkerBandLeft";
        public const string MarkerBandRight = "MarkerBandRight";
        public const string MarkerBandSpan = "MarkerBandSpan";
        public const string MarkerFunctionType = "MarkerFunctionType";
        public const string NumValidBucket = "NumValidBucket";
        public const string SelectedTrace = "SelectedTrace";
        public const string SpanRbwRatio = "SpanRbwRatio";
        public const string SpanRbwRatioAuto = "SpanRbwRatioAuto";
        public const string TraceTypeArray = "TraceType";
        public const string TraceUpdateArray = "TraceUpdateArray";
        public const string TraceVisibleArray = "TraceVisibleArray";
        public const string VbwRbwRatio = "VbwRbwRatio";
        public const string VbwRbwRatioAuto = "VbwRbwRatioAuto";
    }
}
