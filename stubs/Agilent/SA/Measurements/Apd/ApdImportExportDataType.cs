// Stand-in for the host's APD import and export data types.
namespace Agilent.SA.Measurements.Apd {
    public enum ApdImportExportDataType {
        AmptdCorr,
        Trace,
        LimitLines,
        SignalList,
        Limit = LimitLines,
    }
}
