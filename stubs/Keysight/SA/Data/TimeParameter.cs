// Stand-in for the host's TimeParameter: holds a time (s) within its limits.
namespace Keysight.SA.Data {
    public class TimeParameter : NumericParameter<double>, ITimeParameter {
        public TimeParameter() : this("", 0, double.MinValue, double.MaxValue) {
        }

        /// <summary>Whether the user sees the parameter; a hidden one only holds a value for the code.</summary>
        public bool CustomerVisible { get; set; } = true;

        public TimeParameter(string name, double value, double min, double max) : base(name, value, min, max, "s") {
        }
    }
}
