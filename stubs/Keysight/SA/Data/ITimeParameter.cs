// Stand-in for the host's ITimeParameter: a time setting (s) within limits.
namespace Keysight.SA.Data {
    public interface ITimeParameter : IDoubleParameter {
        bool CustomerVisible { get; set; }
    }
}
