// Stand-in for the host's IIntParameterArray: integer settings by index.
using Agilent.SA.InstInterfaces;

namespace Keysight.SA.Data {
    public interface IIntParameterArray : INumericParameterArray {
        new IIntParameter this[int index] { get; }
        System.Collections.Generic.IList<int> Value { get; }
    }
}
