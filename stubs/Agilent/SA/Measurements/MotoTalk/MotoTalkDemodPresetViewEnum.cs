// Stand-in for the engine's MotoTalk demodulation display presets: the standard view and the slot view.
namespace Agilent.SA.Measurements.MotoTalk {
    public enum MotoTalkDemodPresetViewEnum {
        Standard,
        Slot,
        Std = Standard,
    }
}
