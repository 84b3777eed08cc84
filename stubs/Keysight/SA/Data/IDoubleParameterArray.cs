// Stand-in for the host's IDoubleParameterArray: real-valued settings by index.
using Agilent.SA.InstInterfaces;

namespace Keysight.SA.Data {
    public interface IDoubleParameterArray : INumericParameterArray {
        new IDoubleParameter this[int index] { get; }
    }
}
