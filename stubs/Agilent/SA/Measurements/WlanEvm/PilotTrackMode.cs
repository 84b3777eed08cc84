// Stand-in for the host WLAN demodulation engine's PilotTrackMode enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.WlanEvm {
    public enum PilotTrackMode {
        PostEq,
        PreEq
    }
}
