// The window (by position, first = 0) that a results view of the measurement has selected, and the
// vector/constellation drawing choices; each file names the same positions in its own words.
namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    /// <summary>A window of the view, in its order (first = 0).</summary>
    public enum ChannelFreqResponseWindowTypeEnum
    {
        AmpVsFreq = 0,
        PhaseVsFreq = 1,
        GroupDelayVsFreq = 2,
        AmptdVsFreq = 0,
        GpDlyVsFreq = 2
    }

    /// <summary>A window of the view, in its order (first = 0).</summary>
    public enum IqErrorQuadWindowTypeEnum
    {
        EVMMerTrace = 0,
        MagnitudeErrorTrace = 1,
        PhaseErrorTrace = 2,
        Magnitude = 0,
        Phase = 1,
        EVM = 2,
        Meter = 3,
        Error = 2,
        Qerror = 0,
        Qmag = 1,
        Qphase = 2,
        Constellation = 3
    }

    /// <summary>How the polar graph draws: vector (lines), constellation (dots), or both.</summary>
    public enum VecConstlnEnum
    {
        DotLine = 2,
        Line = 0,
        Dot = 1,
        Vector = 0,
        Both = 2,
        Constln = 1
    }
}
