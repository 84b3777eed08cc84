// Stand-in for the host's IIntParameter: an integer setting within limits.
namespace Keysight.SA.Data {
    public interface IIntParameter : IParameter<int>, INumericParameter {
        int MinValue { get; set; }
        int MaxValue { get; set; }
    }
}
