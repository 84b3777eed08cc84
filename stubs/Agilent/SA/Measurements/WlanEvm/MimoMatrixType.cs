// Stand-in for the host WLAN demodulation engine's MimoMatrixType enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.WlanEvm {
    public enum MimoMatrixType {
        AutoDetect,
        DirectMapping,
        Fourier
    }
}
