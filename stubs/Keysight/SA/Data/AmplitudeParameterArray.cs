// Stand-in for the host's AmplitudeParameterArray: amplitude settings by index, each within the limits.
using Agilent.SA.InstInterfaces;

namespace Keysight.SA.Data {
    public class AmplitudeParameterArray : ParameterArray<AmplitudeParameter>, IAmplitudeParameterArray {
        public AmplitudeParameterArray(string name, int count, double value, double min, double max) : base(name, count, n => new AmplitudeParameter(n, value, min, max)) {
        }

        IAmplitudeParameter IAmplitudeParameterArray.this[int index] { get { return this[index]; } }

        IDoubleParameter IDoubleParameterArray.this[int index] { get { return this[index]; } }
    }
}
