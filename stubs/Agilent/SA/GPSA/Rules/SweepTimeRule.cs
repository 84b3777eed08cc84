// Stand-in for the host's SweepTimeRule enum: how the sweep time is chosen.
namespace Agilent.SA.GPSA.Rules {
    public enum SweepTimeRule {
        Normal,
        Accurate,
        FftManualSweepTimeEnabled,
    }
}
