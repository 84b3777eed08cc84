// Stand-in for the host's kinds of data file that the export and import panels choose between.
namespace Agilent.SA.Types {
    public enum DataFileType {
        TraceData,
        IQ,
        MeasResults,
        AllTracesBinary,
        INVALID,
        MeasResult,
        AmplitudeCorrection,
        CaptureBuffer,
        ChanPlanStruct,
        IQS,
        CHANTBL,
        DVB_PLPMAP,
        TvFrontEndSetup,
        ChannelPlanTable,
        StateAmplitudeCorrections,
        IQCaptureBufferCorrections,
        SxM,
        SxM_MultiBand,
        SoappCalTable,
        Trace,
        Trace1,
        Trace2,
    }
}
