// Stand-in for the host's FScanImportExportDataType choices of the FrequencyScan measurement: the members its panels name (the export menu and the import menu name each kind differently).
namespace Agilent.SA.Measurements.FrequencyScan {
    public enum FScanImportExportDataType {
        AmplitudeCorrection,
        Amptd_Corr = AmplitudeCorrection,
        Amptd_Corr_Group,
        CorrectionGroup = Amptd_Corr_Group,
        Limit,
        LimitLines = Limit,
        MeasResults,
        ScanTable,
        SignalList,
        Trace,
    }
}
