// Stand-in for the host WLAN demodulation engine's SyncTraininType enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.WlanEvm {
    public enum SyncTraininType {
        ShortSyncSequence,
        LongSyncSequence,
    }
}
