// Stand-in for the host's IFMonitorSpectrum measurement's parameter names that its panels look up.
namespace Agilent.SA.Measurements.IFMonitorSpectrum {
    public static class NameStrings {
        public const string CaptureTime = "CaptureTime";
        public const string DataTrace = "DataTrace";
        public const string DetecteorBarVisible = "DetecteorBarVisible";
        public const string ExpandMetersFlag = "ExpandMetersFlag";
        public const string FSSpectrumTraceArray = "FSSpectrumTraceArray";
        public const string FSTraceX = "FSTraceX";
        public const string FreqScanGraphOn = "FreqScanGraphOn";
        public const string IFRBW = "IFRBW";
        public const string MarkerYScpi = "MarkerYScpi";
        public const string MeasAtCfReady = "MeasAtCfReady";
        public const string MeasAtCfToList = "MeasAtCfToList";
        public const string MetersRBWLine = "MetersRBWLine";
        public const string MetersToList = "MetersToList";
        public const string MetersToSignal = "MetersToSignal";
        public const string ReferenceLevel = "ReferenceLevel";
        public const string ReferenceLevelFS = "ReferenceLevelFS";
        public const string ScalePerDivison = "ScalePerDivison";
        public const string ScalePerDivisonFS = "ScalePerDivisonFS";
        public const string TraceDisplayFS = "TraceDisplayFS";
        public const string TraceX = "TraceX";
    }
}
