// The window (by position, first = 0) that a results view of the measurement has selected, and the
// vector/constellation drawing choices; each file names the same positions in its own words.
namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    /// <summary>A window of the view, in its order (first = 0).</summary>
    public enum ChannelFreqResponseWindowTypeEnum
    {
        AmpVsSubcarr = 0,
        PhaseVsSubcarr = 1,
        GroupDelayVsSubcarr = 2,
        AMP_VS_FREQ = 0,
        PHASE_VS_FREQ = 1,
        GROUPDELAY_VS_FREQ = 2,
        Amplitude = 0,
        Phase = 1,
        GroupDelay = 2,
        AmptdScreen = 0,
        PhaseScreen = 1,
        GdScreen = 2
    }

    /// <summary>A window of the view, in its order (first = 0).</summary>
    public enum SpectralFlatnessWindowTypeEnum
    {
        AmpVsSubcarr = 0,
        ModErrorRatio = 1,
        SpectralFlatness = 0,
        AmptdScreen = 0,
        PhaseScreen = 1
    }

    /// <summary>A window of the view, in its order (first = 0).</summary>
    public enum QuadWindowTypeEnum
    {
        MERvsSC = 0,
        SpectrumMask = 1,
        CPE = 2,
        TFErrorIQ = 3,
        IQ = 0,
        MER = 0,
        ConstlScreen = 0,
        DemodSymbolScreen = 1,
        DemodCarrierScreen = 2
    }

    /// <summary>How the polar graph draws: vector (lines), constellation (dots), or both.</summary>
    public enum VecConstlnEnum
    {
        LineDot = 2,
        LineOnly = 0,
        DotOnly = 1
    }
}
