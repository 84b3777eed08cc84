// Stand-in for the host WLAN demodulation engine's SpectrumType enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.WlanEvm {
    public enum SpectrumType {
        Inverted,
        Normal
    }
}
