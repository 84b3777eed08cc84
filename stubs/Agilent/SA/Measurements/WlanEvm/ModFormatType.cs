// Stand-in for the host WLAN demodulation engine's ModFormatType enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.WlanEvm {
    public enum ModFormatType {
        QAM16,
        QAM64,
        QPSK,
        Std11agn
    }
}
