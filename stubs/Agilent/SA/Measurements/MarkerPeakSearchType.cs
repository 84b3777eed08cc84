// Stand-in for the host's marker peak search kinds.
namespace Agilent.SA.Measurements {
    public enum MarkerPeakSearchType {
        Peak,
        LeftPeak,
        RightPeak,
        MinimumSearch,
        NextHigher,
        NextLower,
        PeakToPeak,
        // The next peak lower or higher in value (the 1xEV-DO reverse link's Next Peak and Next Higher ask by these names).
        NextPeakLeft = NextLower,
        NextPeakRight = NextHigher,
        MinimumPeak = MinimumSearch,
        NextLeft = LeftPeak,
        NextRight = RightPeak,
        Left = LeftPeak,
        Right = RightPeak,
        Max = Peak,
        Min = MinimumSearch,
        Lower = NextLower,
        Minimum = MinimumSearch,
        Next = NextLower,
        NoPromotion = Peak,
        Normal = Peak,
        Regular = Peak,
        SearchMax = Peak,
        SearchMin = MinimumSearch,
        SearchNextHigher = NextHigher,
        SearchNextLeft = LeftPeak,
        SearchNextLower = NextLower,
        SearchNextRight = RightPeak,
    }
}
