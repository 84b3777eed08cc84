// Stand-in for the host's MEqualizerModeType: the measurement equalizer modes.
namespace Agilent.SA.Measurements {
    public enum MEqualizerModeType {
        Off,
        Normal,
        Invert,
    }
}
