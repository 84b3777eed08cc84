// Stand-in for the host's FrequencyParameter: holds a frequency (Hz) within its limits.
namespace Keysight.SA.Data {
    public class FrequencyParameter : NumericParameter<double>, IFrequencyParameter {
        public FrequencyParameter() : this("", 0, double.MinValue, double.MaxValue) {
        }

        public FrequencyParameter(string name, double value, double min, double max) : base(name, value, min, max, "Hz") {
        }
    }
}
