// Stand-in for the host WLAN demodulation engine's YRefPosition enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.WlanEvm {
    public enum YRefPosition {
        Top,
        Center,
        Bottom,
        Left,
        Right,
        Auto,
        MID,
        MIN,
    }
}
