// Stand-in for the host's TemperatureParameter: holds a temperature (kelvin) within its limits; a text set
// as its FormattedValue is shown until the value changes.
using System;

namespace Keysight.SA.Data {
    public class TemperatureParameter : NumericParameter<double>, ITemperatureParameter {
        private string _formatted;

        public TemperatureParameter() : this("Temperature", 290, 0, 30000) {
        }

        public TemperatureParameter(string name, double value, double min, double max) : base(name, value, min, max, "K") {
            AfterValueChanged += (s, e) => _formatted = null;
        }

        public override string FormattedValue {
            get { return _formatted ?? base.FormattedValue; }
        }

        string ITemperatureParameter.FormattedValue {
            get { return FormattedValue; }
            set { _formatted = value; }
        }
    }
}
