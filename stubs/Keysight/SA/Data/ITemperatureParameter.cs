// Stand-in for the host's ITemperatureParameter: a temperature setting (kelvin) within limits.
namespace Keysight.SA.Data {
    public interface ITemperatureParameter : IDoubleParameter {
    }
}
