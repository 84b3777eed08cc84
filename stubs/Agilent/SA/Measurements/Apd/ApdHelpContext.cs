// Stand-in for the host's APD import help topic numbers.
namespace Agilent.SA.Measurements.Apd {
    public static class ApdHelpContext {
        public const int ApdAppPanelsImportData = 47101;
        public const int ApdAppPanelsImportTrace = 47102;
        public const int ApdAppPanelsImportLimit = 47103;
        public const int ApdAppPanelsImportAmptdCorr = 47104;
        public const int ApdAppPanelsImportSignalList = 47105;
        public const int ApdAppPanelsImportDataOpenInternal = 47106;
        public const int VsaSwitchingImportDataPreLimits = 47107;
        public const int VsaSwitchingImportDataPreCorrections = 47108;
    }
}
