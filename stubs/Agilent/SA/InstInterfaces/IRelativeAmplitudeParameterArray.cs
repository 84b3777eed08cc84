// Stand-in for the host's IRelativeAmplitudeParameterArray: relative amplitude settings by index.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public interface IRelativeAmplitudeParameterArray : IDoubleParameterArray {
        new IRelativeAmplitudeParameter this[int index] { get; }
    }
}
