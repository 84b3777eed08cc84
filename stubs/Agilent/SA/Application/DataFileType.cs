// Stand-in for the host's kinds of data file that the export and import panels choose between.
namespace Agilent.SA.Application {
    public enum DataFileType {
        TraceData,
        IQ,
        MeasResults,
        AllTracesBinary,
        SPECTRUM_TEXT_FILE,
        MEAS_RESULTS_FILE,
        LIMIT_LINE_FILE,
        WBIQ_EXP_SETTINGS,
        AMPCOR_GROUP_FILE,
        AMPCOR_EXTERNAL_CORRECTION_FILE,
        EXTERNAL_CORRECTION_FILE,
        Trace,
        Ampcor,
        Limit,
        AmpCorGroup,
        IqFile,
        MPAdapterAmpcor,
        VSAData,
    }
}
