// Stand-in for the host's cdma2000 rho marker state factory: the form of a peak search handler.
namespace Agilent.SA.Measurements.Cdma2kRho {
    public static class MarkerStateFactory {
        public delegate void PeakSearchDelegate(int markerIndex);
    }
}
