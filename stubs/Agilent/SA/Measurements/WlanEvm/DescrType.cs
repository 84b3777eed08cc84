// Stand-in for the host WLAN demodulation engine's DescrType enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.WlanEvm {
    public enum DescrType {
        All,
        None,
        PreDataOnly,
        PreambleAndHeader,
        PreambleOnly
    }
}
