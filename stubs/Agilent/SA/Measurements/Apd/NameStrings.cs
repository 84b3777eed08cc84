// Stand-in for the host's APD dictionary names.
namespace Agilent.SA.Measurements.Apd {
    public static class NameStrings {
        public const string ApdRefLevel = "ApdRefLevel";
        public const string XScalePerDiv = "XScalePerDiv";
        public const string TraceXArray = "TraceXArray";
        public const string IsStopped = "IsStopped";
        public const string StartStop = "StartStop";
        public const string PauseResume = "PauseResume";
        public const string MarkerXNormal = "MarkerXNormal";
        public const string MarkerToParamFactory = "MarkerToParamFactory";
        public const string LimitsTableEditorView = "LimitsTableEditorView";
        public const string ApdImportDataType = "ApdImportDataType";
        public const string ApdExportDataType = "ApdExportDataType";
        public const string ApdImportSelectedTrace = "ApdImportSelectedTrace";
        public const string ApdExportSelectedTrace = "ApdExportSelectedTrace";
        public const string ApdImportSelectedLimit = "ApdImportSelectedLimit";
        public const string ApdExportSelectedLimit = "ApdExportSelectedLimit";
        public const string ApdImportSelectedAmptdCorr = "ApdImportSelectedAmptdCorr";
        public const string ApdExportSelectedAmptdCorr = "ApdExportSelectedAmptdCorr";
    }
}
