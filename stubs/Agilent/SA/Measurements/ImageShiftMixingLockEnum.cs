// Stand-in for the engine's ImageShiftMixingLockEnum: the LO mixing modes.
namespace Agilent.SA.Measurements {
    public enum ImageShiftMixingLockEnum {
        Off, AlternateEnabled,
        Alternate,
        Normal,
    }
}
