// Stand-in for the host's cdma2000 code domain marker state factory: the form of a peak search handler.
namespace Agilent.SA.Measurements.CodeDomainCdma2k {
    public static class MarkerStateFactory {
        public delegate void PeakSearchDelegate(int markerIndex);
        public delegate void MarkerDespreadDelegate(int markerIndex);
    }
}
