// Stand-in for the host's IntParameter: holds an integer within its limits.
namespace Keysight.SA.Data {
    public class IntParameter : NumericParameter<int>, IIntParameter {
        public IntParameter() : this("Int", 0, int.MinValue, int.MaxValue) {
        }

        public IntParameter(string name, int value, int min, int max) : base(name, value, min, max, "") {
        }

        public string FormattedValueSuffix { get; set; }

        public override string FormattedValue {
            get { return string.IsNullOrEmpty(FormattedValueSuffix) ? base.FormattedValue : base.FormattedValue + " " + FormattedValueSuffix; }
        }
    }
}
