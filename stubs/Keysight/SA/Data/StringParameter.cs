// Stand-in for the host's StringParameter: holds a text value.
namespace Keysight.SA.Data {
    public class StringParameter : Parameter<string>, IStringParameter {
        public StringParameter(string name, string value) : base(name, value) {
        }

        protected override string FromObject(object value) { return value == null ? null : value.ToString(); }
    }
}
