// Stand-in for the host's DoubleParameter: holds a real value within its limits.
namespace Keysight.SA.Data {
    public class DoubleParameter : NumericParameter<double>, IDoubleParameter {
        public DoubleParameter() : this("", 0, double.MinValue, double.MaxValue) {
        }

        public DoubleParameter(string name, double value, double min, double max) : base(name, value, min, max, "") {
        }
    }
}
