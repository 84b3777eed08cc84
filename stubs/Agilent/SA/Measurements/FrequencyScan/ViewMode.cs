// Stand-in for the host's frequency scan view mode: the live scan, or the post-scan view of the results.
namespace Agilent.SA.Measurements.FrequencyScan {
    public enum ViewMode {
        Live,
        Post,
    }
}
