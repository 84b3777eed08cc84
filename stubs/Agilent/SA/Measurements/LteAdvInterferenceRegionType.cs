// Stand-in for the host's LteAdvInterferenceRegionType: whether an interferer lies within or outside the carrier gap.
namespace Agilent.SA.Measurements {
    public enum LteAdvInterferenceRegionType {
        Within,
        Outside,
    }
}
