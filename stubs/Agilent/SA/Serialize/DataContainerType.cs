// Stand-in for the host's DataContainerType enum: the kinds of data the save/recall service imports and exports.
namespace Agilent.SA.Serialize {
    public enum DataContainerType {
        None,
        FmtSaConvergedMask,
        Trace,
        AmptdCorr,
        MeasResult,
        AmplitudeCorrection,
        EmiMeasResult,
        EmiWorkspace,
        LimitLine,
        MPAmplitudeCorrection,
        MeasResults,
        PLAYBACK,
        TRACE,
        UserTrace,
        TraceMath,
        LteNr,
        ScanTable,
        SignalList,
        LogoImage,
        AmptdCorrGroup,
        DisturbanceList,
        Register,
        Meas,
        Wlan11axConfig,
    }
}
