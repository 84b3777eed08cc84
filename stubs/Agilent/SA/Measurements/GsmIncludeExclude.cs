// Stand-in for the host's GsmIncludeExclude: whether a modulation is included in the auto-detection.
namespace Agilent.SA.Measurements {
    public enum GsmIncludeExclude {
        Include,
        Exclude,
    }
}
