// The window (by position, first = 0) that a results view of the measurement has selected, and the
// vector/constellation drawing choices; each file names the same positions in its own words.
namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
    /// <summary>A window of the view, in its order (first = 0).</summary>
    public enum ChannelFreqResponseWindowTypeEnum
    {
        AmpVsSubcarr = 0,
        PhaseVsSubcarr = 1,
        GrpDelayVsSubcarr = 2,
        Amp_vs_Sub_Carrier = 0,
        Phase_vs_Subcarrier = 1,
        Grpup_Delay_vs_Subcarrier = 2,
        Amplitude = 0,
        Phase = 1,
        GroupDelay = 2,
        LogAMP_VsSubcarr = 0,
        LinPhase_VsSubcarr = 1,
        LinGD_VsSubcarr = 2
    }

    /// <summary>A window of the view, in its order (first = 0).</summary>
    public enum IqErrorQuadWindowTypeEnum
    {
        NW = 0,
        NE = 1,
        SW = 2,
        SE = 3,
        SubcarrierMER = 0,
        Spectrum = 1,
        Spectrum_Flatness = 2,
        IqErrorVsSymbol = 0,
        MER_DB = 0,
        Constellation = 0,
        FrequencyResponse_Log = 2,
        FrequencyResponse_Lin = 3
    }

    /// <summary>A window of the view, in its order (first = 0).</summary>
    public enum SpectralFlatnessWindowTypeEnum
    {
        AmpVsSubcarr = 0,
        Spectrum = 1,
        Amplitude = 0,
        LogAMP_VsSubcarr = 0,
        SpectralFlatness_Summary = 1
    }

    /// <summary>How the polar graph draws: vector (lines), constellation (dots), or both.</summary>
    public enum VecConstlnEnum
    {
        VectorAndConstellation = 2,
        VectorOnly = 0,
        ConstellationOnly = 1,
        LINE_AND_DOT = 2,
        LINE = 0,
        DOT = 1
    }
}
