// Stand-in for the host's marker result: a marker readout's name, value, unit and its formatted text.
using System.Globalization;

namespace Agilent.SA.Spectrum {
    public class MarkerResult {
        public string Name { get; set; } = string.Empty;
        public double Value { get; set; } = double.NaN;
        public string Unit { get; set; } = "dBm";
        public bool UseExternalFormat { get; set; }
        public string FormatedString { get; set; } = string.Empty;

        public string FormatValue() {
            return Value.ToString("0.00", CultureInfo.InvariantCulture);
        }
    }
}
