// Stand-in for the disturbance analyzer measurement's parameter names that its result displays look up.
namespace Agilent.SA.Measurements.DisturbanceAnalyzer {
    public static class NameStrings {
        public const string TraceState = "TraceState";
        public const string YAxisUnit = "Y Axis Unit";
        public const string Attenuation = "Attenuation";
        public const string AttenuationState = "AttenuationState";
        public const string AutoSort = "AutoSort";
        public const string CisprLimit = "CisprLimit";
        public const string ClickLimit = "ClickLimit";
        public const string ClickLimitState = "ClickLimitState";
        public const string ClickRateLq = "ClickRateLq";
        public const string ClickRateLqState = "ClickRateLqState";
        public const string Correction = "Correction";
        public const string DANImportDataType = "DANImportDataType";
        public const string DANImportSelectedAmptdCorr = "DANImportSelectedAmptdCorr";
        public const string DANImportSelectedTrace = "DANImportSelectedTrace";
        public const string DisplaySetupTable = "DisplaySetupTable";
        public const string DisturbanceAnalyzerCont = "DisturbanceAnalyzerCont";
        public const string Factorf = "Factorf";
        public const string Frequency = "Frequency";
        public const string FrequencyRange = "FrequencyRange";
        public const string FullScale = "FullScale";
        public const string Hours = "Hours";
        public const string Limit = "Limit";
        public const string LimitSelection = "LimitSelection";
        public const string LimitState = "LimitState";
        public const string MeasTime = "MeasTime";
        public const string Minutes = "Minutes";
        public const string NumberOfDists = "NumberOfDists";
        public const string Seconds = "Seconds";
        public const string SortByDetectorAmptd = "SortByDetectorAmptd";
        public const string SortDisturbances = "SortDisturbances";
        public const string SortOrder = "SortOrder";
        public const string TerminalType = "TerminalType";
        public const string UserLimit = "UserLimit";
        public const string XRefLevel = "XRefLevel";
        public const string XScalePerDiv = "XScalePerDiv";
        public const string m_isStart = "m_isStart";
        public const string AcqPoints = "AcqPoints";
        public const string View = "View";
        public const string Stop = "m_isPausing";
        public const string MarkerZoom = "MarkerZoom";
        public const string MarkerZoomNum = "MarkerZoomNum";
        public const string MarkerZoomOff = "MarkerZoomOff";
        public const string PrevMarkerZoom = "PrevMarkerZoom";
        public const string DistIndicatorLine = "DistIndicatorLine";
    }
}
