// Stand-in for the host's IEnumParameterArray: enum settings by index.
using Agilent.SA.InstInterfaces;

namespace Keysight.SA.Data {
    public interface IEnumParameterArray : IParameterArray {
        new IEnumParameter this[int index] { get; }
    }
}
