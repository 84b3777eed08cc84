// Stand-in for the host's key positions of the IF monitor's peak search panel (next peak, next right
// and next left first, then minimum search, peak criteria, marker to CF and marker delta).
namespace Agilent.SA.Measurements.IFMonitorSpectrum {
    public static class PkSrchFuncPosition {
        public const int NextPeakPosition = 0;
        public const int NextPeakRightPosition = 1;
        public const int MinSearchPosition = 3;
        public const int PkSrchCriteriaPosition = 4;
        public const int MarkerToCFPosition = 5;
        public const int MarkerDeltaPosition = 6;
    }
}
