// Stand-in for the host's ITimeOfDayParameter: a time of day, held as seconds after midnight.
namespace Keysight.SA.Data {
    public interface ITimeOfDayParameter : IDoubleParameter {
        string FormattedString { get; }
    }
}
