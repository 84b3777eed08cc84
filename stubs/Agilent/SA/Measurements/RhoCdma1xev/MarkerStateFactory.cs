// Stand-in for the host's marker state factory of the 1xEV-DO forward link rho measurement: the form of a peak search handler.
namespace Agilent.SA.Measurements.RhoCdma1xev {
    public static class MarkerStateFactory {
        public delegate void PeakSearchDelegate(int markerIndex);
    }
}
