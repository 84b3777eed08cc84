// Stand-in for the host's IEnumParameterArray: enum settings by index.
using Agilent.SA.InstInterfaces;

namespace Keysight.SA.Data {
    public interface IEnumParameterArray : IParameterArray {
        new IEnumParameter this[int index] { get; }
        /// <summary>The enum its elements hold.</summary>
        System.Type EnumType { get; }
    }
}
