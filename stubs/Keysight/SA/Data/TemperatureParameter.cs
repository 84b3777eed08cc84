// Stand-in for the host's TemperatureParameter: holds a temperature (kelvin) within its limits.
namespace Keysight.SA.Data {
    public class TemperatureParameter : NumericParameter<double>, ITemperatureParameter {
        public TemperatureParameter(string name, double value, double min, double max) : base(name, value, min, max, "K") {
        }
    }
}
