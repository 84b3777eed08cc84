// Stand-in for the host's kinds of marker peak search: highest, lowest, next higher or lower in value, next peak left or right.
namespace Agilent.SA.Measurements {
    public enum TypeOfPeak {
        Max,
        Min,
        NextHigher,
        NextLower,
        NextLeft,
        NextRight,
        MaximumPeak = Max,
        MinimumPeak = Min,
        NextPeakRight = NextHigher,
        NextPeakLeft = NextLower,
        NextMarkerPosLeft = NextLeft,
        NextMarkerPosRight = NextRight,
    }

    /// <summary>A peak search asked for on the marker of this (1-based) number.</summary>
    public delegate void PeakSearchDel(int index);

    /// <summary>All markers turned off.</summary>
    public delegate void MarkerAllOffDel();
}
