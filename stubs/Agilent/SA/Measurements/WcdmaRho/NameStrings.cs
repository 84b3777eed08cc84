// Stand-in for the host's W-CDMA rho name catalog: the data dictionary names and graph names the rho views read.
namespace Agilent.SA.Measurements.WcdmaRho {
    public static class NameStrings {
        public const string ContinuousPeakSearch = "ContinuousPeakSearch";
        public const string FakeMarkerTrace = "FakeMarkerTrace";
        public const string IsAnyMarkerOn = "IsAnyMarkerOn";
        public const string MarkerAbsXPosition = "MarkerAbsXPosition";
        public const string MarkerInChip = "MarkerInChip";
        public const string MarkerStateArray = "MarkerState";
        public const string MarkerTraceArray = "MarkerTraceEnum";
        public const string MarkerTypeArray = "MarkerTypeEnum";
        public const string MarkerXPosition = "MarkerXPosition";
        public const string MarkerXValue = "MarkerXValue";
        public const string MarkerYValue = "MarkerYValue";
        public const string RadioDevice = "Radio Device";
        public const string RelativeToArray = "ReferenceTo";
        public const string SelectedMarker = "SelectedMarker";
        public const string SingleSlotSymbolRate = "SingleSlotSymbolRate";
        public const string TraceArray = "TraceArray";
        public const string XDelta = "X Delta";
        public const string GraphCodeDomainPower = "GraphCodeDomainPower";
        public const string GraphCompositeMagError = "GraphCompositeMagError";
        public const string GraphCompositePhaseError = "GraphCompositePhaseError";
        public const string GraphCompostieEvm = "GraphCompostieEvm";
        public const string GraphIqMeasuredPolar = "GraphIqMeasuredPolar";
        public const string GraphSlotEvm = "GraphSlotEvm";
        public const string GraphSlotFreqError = "GraphSlotFreqError";
        public const string GraphSlotPeakCde = "GraphSlotPeakCde";
    }
}
