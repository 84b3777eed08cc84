// Stand-in for the host's TimeParameter: holds a time (s) within its limits.
namespace Keysight.SA.Data {
    public class TimeParameter : NumericParameter<double>, ITimeParameter {
        public TimeParameter() : this("", 0, double.MinValue, double.MaxValue) {
        }

        public TimeParameter(string name, double value, double min, double max) : base(name, value, min, max, "s") {
        }
    }
}
