// The window (by position, first = 0) that a results view of the measurement has selected, and the
// vector/constellation drawing choices; each file names the same positions in its own words.
namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    /// <summary>A window of the view, in its order (first = 0).</summary>
    public enum ChannelFreqResponseWindowTypeEnum
    {
        AWindow = 0,
        BWindow = 1,
        CWindow = 2,
        AmplitudeVsSubcarrier = 0,
        PhaseVsSubcarrier = 1,
        GroupDelayVsSubcarrier = 2,
        FR_AmplitudeWindow = 0,
        FR_PhaseWindow = 1,
        FR_GrpDelayWindow = 2,
        BOTTOM_RIGHT = 2,
        TOP_LEFT = 0,
        TOP_RIGHT = 1
    }

    /// <summary>A window of the view, in its order (first = 0).</summary>
    public enum QuadWindowTypeEnum
    {
        emIqErrVsCarrierGraph = 0,
        Raw = 0,
        Result = 1,
        Stat = 2,
        Summary = 3,
        MERvsSubcarrierQuadogram = 0,
        ResultSummaryQuadogram = 1,
        ConstellationDiagramWindow = 0,
        UPPER_LEFT = 0
    }
}
