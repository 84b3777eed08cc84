// Stand-in for the host's WLAN demodulation settings' choices: the sync training sequence and the spectrum's
// orientation.
namespace Agilent.SA.Measurements.WLAN {
    public static class VsaWlanMeasurementInfo {
        public enum SyncTraininType { Short, Long }
        public enum MirrorSpectrum { Normal, Invert }
    }
}
