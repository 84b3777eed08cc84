// Stand-in for the host WLAN demodulation engine's EqTraininType enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.WlanEvm {
    public enum EqTraininType {
        ChanEstSeqAndData,
        ChanEstSeqOnly,
        SeqData,
        SeqOnly
    }
}
