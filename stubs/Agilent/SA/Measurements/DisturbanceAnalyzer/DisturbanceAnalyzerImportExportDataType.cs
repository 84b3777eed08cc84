// Stand-in for the host's DisturbanceAnalyzerImportExportDataType choices of the DisturbanceAnalyzer measurement: the members its panels name.
namespace Agilent.SA.Measurements.DisturbanceAnalyzer {
    public enum DisturbanceAnalyzerImportExportDataType {
        AmplitudeCorrection,
        Amptd,
        DisturbanceList,
        MeasurementResults,
        Trace,
    }
}
