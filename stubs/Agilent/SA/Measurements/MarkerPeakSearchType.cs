// Stand-in for the host's marker peak search kinds.
namespace Agilent.SA.Measurements {
    public enum MarkerPeakSearchType {
        Peak,
        NextPeakLeft,
        NextPeakRight,
        LeftPeak,
        RightPeak,
        MinimumSearch,
        NextHigher,
        NextLower,
        PeakToPeak,
        MinimumPeak = MinimumSearch,
        NextLeft = NextPeakLeft,
        NextRight = NextPeakRight,
        Left = NextPeakLeft,
        Right = NextPeakRight,
        Max = Peak,
        Min = MinimumSearch,
        Lower = NextLower,
    }
}
