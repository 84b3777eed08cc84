// Stand-in for the host's IAmplitudeParameterArray: amplitude settings by index.
using Agilent.SA.InstInterfaces;

namespace Keysight.SA.Data {
    public interface IAmplitudeParameterArray : IDoubleParameterArray {
        new IAmplitudeParameter this[int index] { get; }
    }
}
