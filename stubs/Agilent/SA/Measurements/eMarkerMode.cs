// Stand-in for the engine's marker modes of the I/Q measurements (waveform, complex spectrum).
namespace Agilent.SA.Measurements {
    public enum eMarkerMode {
        Off,
        Normal,
        Delta,
        Fixed,
        Span,
        MARKER_MODE_OFF = Off,
        eMarkerOff = Off,
        eMarkerDelta = Delta,
        eMarkerFixed = Normal
    }
}
