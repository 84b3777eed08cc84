// Stand-in for the host's strip chart measurement's parameter names that its views and panels look up.
namespace Agilent.SA.Measurements.StripChart {
    public static class NameStrings {
        public const string AcqPoints = "AcqPoints";
        public const string ClearAllTraces = "ClearAllTraces";
        public const string ClearTrace = "ClearTrace";
        public const string CurrentSegment = "CurrentSegment";
        public const string DataTrace = "DataTrace";
        public const string ExpandMeter = "ExpandMeter";
        public const string FullScale = "FullScale";
        public const string IsStop = "IsStop";
        public const string MarkerYScpi = "MarkerYScpi";
        public const string MarkerZoom = "MarkerZoom";
        public const string MarkerZoomNum = "MarkerZoomNum";
        public const string MarkerZoomOff = "MarkerZoomOff";
        public const string PrevMarkerZoom = "PrevMarkerZoom";
        public const string SCHExportSelectedAmptdCorr = "SCHExportSelectedAmptdCorr";
        public const string SCHExportSelectedTrace = "SCHExportSelectedTrace";
        public const string SCHImportSelectedAmptdCorr = "SCHImportSelectedAmptdCorr";
        public const string SCHImportSelectedTrace = "SCHImportSelectedTrace";
        public const string SchMaxDuration = "SchMaxDuration";
        public const string SelectedTrace = "SelectedTrace";
        public const string StartStop = "StartStop";
        public const string StripChartCont = "StripChartCont";
        public const string TotalSegment = "TotalSegment";
        public const string XRefLevel = "XRefLevel";
        public const string XScalePerDiv = "XScalePerDiv";
    }
}
