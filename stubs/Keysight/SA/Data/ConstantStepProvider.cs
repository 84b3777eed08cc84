// Stand-in for the host's constant step provider: every step is the same size.
namespace Keysight.SA.Data {
    public class ConstantStepProvider : IStepProvider {
        private readonly double _step;

        public ConstantStepProvider(double step) {
            _step = step;
        }

        public double GetStep(double value) {
            return _step;
        }
    }
}
