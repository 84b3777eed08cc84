// Stand-in for the host's frequency scan help topic numbers.
namespace Agilent.SA.Measurements.FrequencyScan {
    /// <summary>
    /// Help topic numbers, counting up by one from Amplitude's 33000.
    /// </summary>
    public static class IDs {
        public enum ApplicationHelpMapId {
            Amplitude = 33000,
            ExportDataPanel,
            ExportDataPanelAmptdCorr,
            ExportDataPanelCorrGroup,
            ExportDataPanelLimitLine,
            ExportDataPanelMeasResults,
            ExportDataPanelSaveAs,
            ExportDataPanelScanTable,
            ExportDataPanelSignalList,
            ExportDataPanelTrace,
            RefLevel,
            ReferenceOffset,
            ScalePerDiv,
        }
    }
}
