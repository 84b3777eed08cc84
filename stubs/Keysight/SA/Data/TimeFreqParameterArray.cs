// Stand-in for the host's TimeFreqParameterArray: time-or-frequency values by index, each within the limits.
namespace Keysight.SA.Data {
    public class TimeFreqParameterArray : ParameterArray<TimeFreqParameter>, ITimeFreqParameterArray {
        public TimeFreqParameterArray(string name, int count, double value, double min, double max) : base(name, count, n => new TimeFreqParameter(n, value, min, max)) {
        }

        ITimeFreqParameter ITimeFreqParameterArray.this[int index] { get { return this[index]; } }

        IDoubleParameter IDoubleParameterArray.this[int index] { get { return this[index]; } }
    }
}
