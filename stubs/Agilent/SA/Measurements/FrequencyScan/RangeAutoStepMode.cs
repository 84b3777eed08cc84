// Stand-in for the host's RangeAutoStepMode choices of the FrequencyScan measurement: how a range's automatic step follows its RBW (points per RBW, log percent or log points).
namespace Agilent.SA.Measurements.FrequencyScan {
    public enum RangeAutoStepMode {
        PointsPerRbw,
        LogPercent,
        LogPoints,
        PeakPointRBW,
        PercentOfPrevRBW,
        Points,
        PrePreSelectorRBW,
        RBWPts,
        RBWSpan,
        Standard,
        StartStopPPRBW,
        PointsPerRBW = PointsPerRbw,
        PPRBW = PointsPerRbw,
        LogP = LogPercent,
    }
}
