// Stand-in for the engine's frequency setting of the noise figure uncertainty calculator: a frequency whose text can be entered.
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure {
    public interface IUncertCalcFrequency : IFrequencyParameter {
        /// <summary>The value as text; setting it takes a number with an optional unit ("1.5 GHz").</summary>
        new string FormattedValue { get; set; }
    }

    public class UncertCalcFrequencyParameter : FrequencyParameter, IUncertCalcFrequency {
        public UncertCalcFrequencyParameter(string name, double value) : base(name, value, 0, 1e12) {
        }

        string IUncertCalcFrequency.FormattedValue {
            get { return FormattedValue; }
            set { Agilent.SA.Application.ParameterText.Write(this, value); }
        }
    }
}
