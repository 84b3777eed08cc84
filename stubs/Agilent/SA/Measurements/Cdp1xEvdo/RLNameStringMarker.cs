// Stand-in for the host's 1xEV-DO name catalog of the reverse link markers: the data dictionary names of the
// marker settings and readings, each the name a measurement stand-in holds it under.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public static class RLNameStringMarker {
        public const string ContinuousPeakSearch = "ContinuousPeakSearch";
        public const string FakeMarkerTrace = "FakeMarkerTrace";
        public const string GraphChipPower = "GraphChipPower";
        public const string GraphCodeDomainError = "GraphCodeDomainError";
        public const string GraphCodeDomainPower = "GraphCodeDomainPower";
        public const string GraphIqPolar = "GraphIqPolar";
        public const string GraphSlotPower = "GraphSlotPower";
        public const string GraphSymbolPower = "GraphSymbolPower";
        public const string IsAnyMarkerOn = "IsAnyMarkerOn";
        public const string MarkerAbsXPosition = "MarkerAbsXPosition";
        public const string MarkerCoupling = "MarkerCoupling";
        public const string MarkerInSymbol = "MarkerInSymbol";
        public const string MarkerRefTrace = "MarkerRefTrace";
        public const string MarkerState = "MarkerState";
        public const string MarkerTrace = "MarkerTrace";
        public const string MarkerType = "MarkerType";
        public const string MarkerXIndex = "MarkerXIndex";
        public const string MarkerXPosition = "MarkerXPosition";
        public const string MarkerYPosition = "MarkerYPosition";
        public const string SelectedMarker = "SelectedMarker";
    }
}
