// Stand-in for the host's ITemperatureParameter: a temperature setting (kelvin) within limits, whose shown text can be set.
namespace Keysight.SA.Data {
    public interface ITemperatureParameter : IDoubleParameter {
        new string FormattedValue { get; set; }
    }
}
