// Stand-in for the host's numeric range: its lower and upper limits.
namespace Keysight.SA.Data {
    public interface IRange {
        double Min { get; }
        double Max { get; }
    }
}
