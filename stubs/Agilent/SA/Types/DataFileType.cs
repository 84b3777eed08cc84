// Stand-in for the host's kinds of data file that the export and import panels choose between.
namespace Agilent.SA.Types {
    public enum DataFileType {
        TraceData,
        IQ,
        MeasResults,
        AllTracesBinary,
        SequenceFile,
        ListSequenceFile,
        StateAmplitudeCorrections,
        IQCaptureBufferCorrections,
        SxM_MultiBand,
        SxM,
        SoappCalTable,
    }
}
