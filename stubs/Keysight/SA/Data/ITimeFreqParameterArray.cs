// Stand-in for the host's ITimeFreqParameterArray: time-or-frequency values by index (marker X, peak list X, ...).
namespace Keysight.SA.Data {
    public interface ITimeFreqParameterArray : IDoubleParameterArray {
        new ITimeFreqParameter this[int index] { get; }
    }
}
