// Stand-in for the host's amplitude unit converter: the level is put into the given amplitude
// parameter, which formats it in its unit; with no parameter the level is shown in dBm.
using System.Globalization;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public class AmplitudeUnitConverter : IAmplitudeUnitConverter {
        private readonly IAmplitudeParameter _parameter;
        private double _value = double.NaN;

        public AmplitudeUnitConverter(IAmplitudeParameter parameter) {
            _parameter = parameter;
        }

        public double Value {
            get { return _value; }
            set { _value = value; if (_parameter != null && !double.IsNaN(value)) _parameter.Value = value; }
        }

        public string FormattedValue {
            get {
                if (double.IsNaN(_value)) return "---";
                return _parameter != null ? _parameter.FormattedValue : _value.ToString("0.00", CultureInfo.InvariantCulture) + " dBm";
            }
        }
    }
}
