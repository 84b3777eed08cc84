// Stand-in for the host's marker state factory of the 1xEV-DO reverse link rho measurement: the form of a peak search handler.
namespace Agilent.SA.Measurements.RLRhoCdma1xev {
    public static class MarkerStateFactory {
        public delegate void PeakSearchDelegate(int markerIndex);
    }
}
