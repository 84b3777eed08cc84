// Stand-in for the host's switchable parameter: a number shown as one of several kinds (the active index: an
// amplitude, a relative amplitude, or a number with the unit text it is given).
namespace Keysight.SA.Data {
    public class SwitchableParameter : DoubleParameter, ISwitchableParameter {
        public SwitchableParameter(string name) : base(name, double.NaN, double.MinValue, double.MaxValue) {
        }

        public IParameter ActiveParameter { get { return this; } }

        public int ActiveParameterIndex { get; set; }

        /// <summary>The number in the active kind's unit: an amplitude (0, dBm), a relative amplitude (1, dB), or a number
        /// with the suffix it is given (2).</summary>
        public override string FormattedValue {
            get { return UnitFormat.Format(Value, ActiveParameterIndex == 0 ? "dBm" : ActiveParameterIndex == 1 ? "dB" : FormattedValueSuffix); }
        }
    }
}
