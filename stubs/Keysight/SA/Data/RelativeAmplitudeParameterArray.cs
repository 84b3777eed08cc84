// Stand-in for the host's RelativeAmplitudeParameterArray: relative amplitude settings by index, each within the limits.
using Agilent.SA.InstInterfaces;

namespace Keysight.SA.Data {
    public class RelativeAmplitudeParameterArray : ParameterArray<RelativeAmplitudeParameter>, IRelativeAmplitudeParameterArray {
        public RelativeAmplitudeParameterArray(string name, int count, double value, double min, double max) : base(name, count, n => new RelativeAmplitudeParameter(n, value, min, max)) {
        }

        IRelativeAmplitudeParameter IRelativeAmplitudeParameterArray.this[int index] { get { return this[index]; } }

        IDoubleParameter IDoubleParameterArray.this[int index] { get { return this[index]; } }
    }
}
