// Stand-in for the host's FrequencyParameterArray: frequency settings by index, each within the limits.
using Agilent.SA.InstInterfaces;

namespace Keysight.SA.Data {
    public class FrequencyParameterArray : ParameterArray<FrequencyParameter>, IFrequencyParameterArray {
        public FrequencyParameterArray(string name, int count, double value, double min, double max) : base(name, count, n => new FrequencyParameter(n, value, min, max)) {
        }

        IDoubleParameter IDoubleParameterArray.this[int index] { get { return this[index]; } }
    }
}
