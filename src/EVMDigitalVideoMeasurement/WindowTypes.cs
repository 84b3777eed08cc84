// The window (by position, first = 0) that a results view of the measurement has selected, and the
// vector/constellation drawing choices; each file names the same positions in its own words.
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    /// <summary>A window of the view, in its order (first = 0).</summary>
    public enum ChannelFreqResponseWindowTypeEnum
    {
        Amplitude = 0,
        Phase = 1,
        GroupDelay = 2,
        AmplitudeQuad = 0,
        PhaseQuad = 1,
        GroupDelayQuad = 2,
        AmptdVsSubcarrier = 0,
        PhaseVsSubcarrier = 1,
        GrpDlyVsSubcarr = 2,
        GD = 2
    }

    /// <summary>A window of the view, in its order (first = 0).</summary>
    public enum IqErrorQuadWindowTypeEnum
    {
        IqError = 0,
        Spectrum = 1,
        ErrVsSubcarrier = 2,
        ErrVsSym = 3,
        MerVsCarrierQuad = 0,
        SpectrumQuad = 1,
        ConstellationQuad = 2,
        EvmVsCarrierQuad = 3,
        IqErrorSymbolWindow = 0,
        MeVsSubcarrier = 0,
        IQ = 0,
        EVMVsSymbol = 2,
        MagErrorVsSymbol = 3
    }

    /// <summary>How the polar graph draws: vector (lines), constellation (dots), or both.</summary>
    public enum VecConstlnEnum
    {
        vecConstBoth = 2,
        vecLine = 0,
        vecConstOnly = 1,
        VecAndConstln = 2,
        Vector = 0,
        Constln = 1
    }
}
