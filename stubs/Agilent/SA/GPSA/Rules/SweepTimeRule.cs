// Stand-in for the host's sweep time rule: the two rules a sweep time is chosen by (Normal,
// Accurate), and whether an FFT sweep may take a sweep time set by hand (not on this analyzer).
namespace Agilent.SA.GPSA.Rules {
    public sealed class SweepTimeRule {
        public static readonly SweepTimeRule Normal = new SweepTimeRule("Normal");
        public static readonly SweepTimeRule Accurate = new SweepTimeRule("Accurate");

        private readonly string _name;

        private SweepTimeRule(string name) {
            _name = name;
        }

        public static bool FftManualSweepTimeEnabled() {
            return false;
        }

        public override string ToString() { return _name; }
    }
}
