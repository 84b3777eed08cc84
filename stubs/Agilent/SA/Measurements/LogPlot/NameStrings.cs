// Stand-in for the host's LogPlot measurement's parameter names that its panels look up.
namespace Agilent.SA.Measurements.LogPlot {
    public static class NameStrings {
        public const string AllowZeroAtten = "AllowZeroAtten";
        public const string AmRejectionOffset = "AmRejectionOffset";
        public const string Cancellation = "Cancellation";
        public const string CarrierPower = "CarrierPower";
        public const string DecadeTable = "DecadeTable";
        public const string DeltaMarkerScale = "DeltaMarkerScale";
        public const string EnableAMRejection = "EnableAMRejection";
        public const string FromTrace = "FromTrace";
        public const string MarkerBandLeft = "MarkerBandLeft";
        public const string MarkerBandRight = "MarkerBandRight";
        public const string MarkerBandSpan = "MarkerBandSpan";
        public const string MarkerFunctionType = "MarkerFunctionType";
        public const string MarkerRmsNoiseType = "MarkerRmsNoiseType";
        public const string MarkerTable = "MarkerTable";
        public const string MeasType = "MeasType";
        public const string MultiplierHandler = "MultiplierHandler";
        public const string Overdrive = "Overdrive";
        public const string RefTrace = "RefTrace";
        public const string ResultsUpdated = "ResultsUpdated";
        public const string SelectedTrace = "SelectedTrace";
        public const string Smoothing = "Smoothing";
        public const string SpurTable = "SpurTable";
        public const string SpuriousJitterList = "SpuriousJitterList";
        public const string SpuriousOffsetFrequencyList = "SpuriousOffsetFrequencyList";
        public const string SpuriousPowerList = "SpuriousPowerList";
        public const string StartOffset = "StartOffset";
        public const string StopOffset = "StopOffset";
        public const string Threshold = "Threshold";
        public const string ToTrace = "ToTrace";
        public const string TracePointsUI = "TracePointsUI";
        public const string TraceType = "TraceType";
    }
}
