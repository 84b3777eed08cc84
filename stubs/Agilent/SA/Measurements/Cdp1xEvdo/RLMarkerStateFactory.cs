// Stand-in for the host's marker state factory of the 1xEV-DO reverse link code domain measurement: the forms of the peak search and marker despread handlers.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public static class RLMarkerStateFactory {
        public delegate void PeakSearchDelegate(int markerIndex);
        public delegate void MarkerDespreadDelegate(int markerIndex);
    }
}
