// Stand-in for the host's ACP auto sweep time rules: normal or accuracy.
namespace Agilent.SA.Measurements.Acpr {
    public enum AutoSweepTimeRulesSelection {
        Normal,
        Accuracy,
    }
}
