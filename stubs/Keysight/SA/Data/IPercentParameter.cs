// Stand-in for the host's IPercentParameter: a percentage setting within limits.
namespace Keysight.SA.Data {
    public interface IPercentParameter : IDoubleParameter {
    }
}
