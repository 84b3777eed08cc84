// Stand-in for the engine's FM stereo view choices (the stereo measurement's "View" parameter).
namespace Agilent.SA.Measurements.ADemod {
    public enum ADemodViews_Stereo {
        MPX,
        MonoLR,
        StereoLR,
        Left,
        Right,
        RdsRbds,
        ResultMetrics,
        Spectrogram,
        Waterfall,
        Mono = MonoLR,
        Stereo = StereoLR,
        Quad = MPX,
        AMPlusAF = MonoLR,
        FMPlusAF = StereoLR,
        PhaseLockedPlusAF = Left,
        StereoBalance = Right,
        RDSDecodingResults = RdsRbds,
    }
}
