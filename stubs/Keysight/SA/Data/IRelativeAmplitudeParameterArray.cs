// Stand-in for the host's IRelativeAmplitudeParameterArray: relative amplitude settings by index.

namespace Keysight.SA.Data {
    public interface IRelativeAmplitudeParameterArray : IDoubleParameterArray {
        new IRelativeAmplitudeParameter this[int index] { get; }
    }
}
