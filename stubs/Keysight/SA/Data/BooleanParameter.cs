// Stand-in for the host's BooleanParameter: holds an on/off value.
namespace Keysight.SA.Data {
    public class BooleanParameter : Parameter<bool>, IBooleanParameter {
        public BooleanParameter(string name, bool value) : base(name, value) {
            DefaultValue = value;
        }

        // A panel's own on/off value, off at first.
        public BooleanParameter() : this("BooleanParameter", false) {
        }

        /// <summary>The value the setting was made with.</summary>
        public bool DefaultValue { get; private set; }

        public override string FormattedValue {
            get { return Value ? "On" : "Off"; }
        }
    }
}
