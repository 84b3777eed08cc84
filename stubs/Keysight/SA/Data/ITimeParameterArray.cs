// Stand-in for the host's ITimeParameterArray: time settings by index.
using Agilent.SA.InstInterfaces;

namespace Keysight.SA.Data {
    public interface ITimeParameterArray : IDoubleParameterArray {
        new ITimeParameter this[int index] { get; }
    }
}
