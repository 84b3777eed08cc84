// Stand-in for the host's LteAdvInterferenceOffsetSide: the side of the carriers an interferer is offset to.
namespace Agilent.SA.Measurements {
    public enum LteAdvInterferenceOffsetSide {
        Lower,
        Upper,
    }
}
