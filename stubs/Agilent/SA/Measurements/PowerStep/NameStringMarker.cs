// Stand-in for the host's power step names of the marker parameters in the measurement's dictionary.
namespace Agilent.SA.Measurements.PowerStep {
    public static class NameStringMarker {
        public const string FakeMarkerTrace = "FakeMarkerTrace";
        public const string IsAnyMarkerOn = "IsAnyMarkerOn";
        public const string MarkerCoupleState = "MarkerCoupleState";
        public const string MarkerState = "MarkerState";
        public const string MarkerTrace = "MarkerTrace";
        public const string MarkerType = "MarkerType";
        public const string MarkerXPosition = "MarkerXPosition";
        public const string MarkerXValue = "MarkerXValue";
        public const string MarkerXValueAbs = "MarkerXValueAbs";
        public const string MarkerYValue = "MarkerYValue";
        public const string RelativeTo = "RelativeTo";
        public const string SelectedMarker = "SelectedMarker";
    }
}
