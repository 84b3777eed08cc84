// Stand-in for the engine's analog demod limit state ("LimitFunctionality"): deletes a limit line of the
// measurement's limit handler.
namespace Agilent.SA.Measurements.ADemod {
    public class LimitsStateFactory {
        private readonly ADemodLimitHandler _limits;

        public LimitsStateFactory(ADemodLimitHandler limits) {
            _limits = limits;
        }

        /// <summary>Turns limit number (1-based) off and drops its points.</summary>
        public void DeleteLimit(int number) {
            if (number < 1 || number > _limits.NumLimits) return;
            ADemodLimit limit = _limits[number - 1];
            limit.On = false;
            limit.LimitLineX.Clear();
            limit.LimitLineY.Clear();
            limit.LimitLineXDisplay.Clear();
            limit.LimitLineYDisplay.Clear();
        }
    }
}
