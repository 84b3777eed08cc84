// Stand-in for the host's TimeParameterArray: time settings by index, each within the limits.
using Agilent.SA.InstInterfaces;

namespace Keysight.SA.Data {
    public class TimeParameterArray : ParameterArray<TimeParameter>, ITimeParameterArray {
        public TimeParameterArray(string name, int count, double value, double min, double max) : base(name, count, n => new TimeParameter(n, value, min, max)) {
        }

        ITimeParameter ITimeParameterArray.this[int index] { get { return this[index]; } }

        IDoubleParameter IDoubleParameterArray.this[int index] { get { return this[index]; } }
    }
}
