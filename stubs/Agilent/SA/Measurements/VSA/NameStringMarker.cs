// Stand-in for the host's VSA name strings: the data-dictionary keys of the marker settings and actions.
namespace Agilent.SA.Measurements.VSA {
    public static class NameStringMarker {
        public const string AllOffMarker = "AllOffMarker";
        public const string MarkerBandDensityCalc = "MarkerBandDensityCalc";
        public const string MarkerBandLeft = "MarkerBandLeft";
        public const string MarkerBandPowerCalc = "MarkerBandPowerCalc";
        public const string MarkerBandRight = "MarkerBandRight";
        public const string MarkerBandSpan = "MarkerBandSpan";
        public const string MarkerBandType = "MarkerBandType";
        public const string MarkerCount = "MarkerCount";
        public const string MarkerCouple = "MarkerCouple";
        public const string MarkerDeltaToCF = "MarkerDeltaToCF";
        public const string MarkerDeltaToSpan = "MarkerDeltaToSpan";
        public const string MarkerMode = "MarkerMode";
        public const string MarkerMoveHigher = "MarkerMoveHigher";
        public const string MarkerMoveLeft = "MarkerMoveLeft";
        public const string MarkerMoveLower = "MarkerMoveLower";
        public const string MarkerMoveMin = "MarkerMoveMin";
        public const string MarkerMovePeak = "MarkerMovePeak";
        public const string MarkerMoveRight = "MarkerMoveRight";
        public const string MarkerPolar = "MarkerPolar";
        public const string MarkerRef = "MarkerRef";
        public const string MarkerTable = "MarkerTable";
        public const string MarkerToCF = "MarkerToCF";
        public const string MarkerToCFStep = "MarkerToCFStep";
        public const string MarkerToRef = "MarkerToRef";
        public const string MarkerToStart = "MarkerToStart";
        public const string MarkerToStop = "MarkerToStop";
        public const string MarkerTraceNum = "MarkerTraceNum";
        public const string MarkerTrackPeak = "MarkerTrackPeak";
        public const string MarkerX = "MarkerX";
        public const string MarkerXScpi = "MarkerXScpi";
        public const string MarkerY = "MarkerY";
        public const string MarkerYImag = "MarkerYImag";
        public const string MarkerZScpi = "MarkerZScpi";
        public const string NumMarkers = "NumMarkers";
        public const string SelectedMarker = "SelectedMarker";
    }
}
