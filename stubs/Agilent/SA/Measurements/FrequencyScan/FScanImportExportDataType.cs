// Stand-in for the host's FScanImportExportDataType choices of the FrequencyScan measurement: the members its panels name.
namespace Agilent.SA.Measurements.FrequencyScan {
    public enum FScanImportExportDataType {
        AmplitudeCorrection,
        Amptd_Corr,
        Amptd_Corr_Group,
        CorrectionGroup,
        Limit,
        LimitLines,
        MeasResults,
        ScanTable,
        SignalList,
        Trace,
    }
}
