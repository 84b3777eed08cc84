// Stand-in for the host's StringParameter: holds a text value.
namespace Keysight.SA.Data {
    public class StringParameter : Parameter<string>, IStringParameter {
        public StringParameter(string name, string value) : base(name, value) {
        }

        public int MaximumLength { get; set; } = int.MaxValue;

        protected override string Coerce(string value) {
            return value != null && value.Length > MaximumLength ? value.Substring(0, MaximumLength) : value;
        }

        protected override string FromObject(object value) { return value == null ? null : value.ToString(); }
    }
}
