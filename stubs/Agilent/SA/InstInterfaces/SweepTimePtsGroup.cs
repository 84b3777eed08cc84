// Stand-in for the host's sweep time and points group: sweep time (auto from span and RBW), its rules and the sweep points.
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public class SweepTimePtsGroup {
        public SweepTimePtsGroup(IIntParameter sweepPoints, ITimeParameter sweepTime, IBooleanParameter sweepTimeAuto) {
            SweepPoints = sweepPoints;
            SweepTime = sweepTime;
            SweepTimeAuto = sweepTimeAuto;
            SweepTimeAutoRule = new EnumParameter<SwpTimeAutoRule>("SweepTimeAutoRule", SwpTimeAutoRule.Normal);
            SweepTimeAutoRuleAuto = new BooleanParameter("SweepTimeAutoRuleAuto", true);
        }

        public IIntParameter SweepPoints { get; private set; }
        public ITimeParameter SweepTime { get; private set; }
        public IBooleanParameter SweepTimeAuto { get; private set; }
        public EnumParameter<SwpTimeAutoRule> SweepTimeAutoRule { get; private set; }
        public IBooleanParameter SweepTimeAutoRuleAuto { get; private set; }

        /// <summary>The auto sweep time for a span and RBW: span / RBW² times a constant, at least 1 ms.</summary>
        public void UpdateAutoTime(double span, double rbw) {
            if (!SweepTimeAuto.Value) return;
            double k = SweepTimeAutoRule.Value == SwpTimeAutoRule.SAAccuracy ? 5.0 : 2.0;
            double t = rbw > 0 ? k * span / (rbw * rbw) : 0;
            SweepTime.Value = System.Math.Max(t, 1e-3);
        }
    }
}
