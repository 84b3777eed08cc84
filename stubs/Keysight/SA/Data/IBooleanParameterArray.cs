// Stand-in for the host's IBooleanParameterArray: on/off settings by index.
using Agilent.SA.InstInterfaces;

namespace Keysight.SA.Data {
    public interface IBooleanParameterArray : IParameterArray {
        new IBooleanParameter this[int index] { get; }
        /// <summary>The elements' values, in order.</summary>
        BooleanValues Value { get; }
    }
}
