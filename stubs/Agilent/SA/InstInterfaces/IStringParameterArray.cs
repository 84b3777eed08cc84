// Stand-in for the host's IStringParameterArray: text settings by index.
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public interface IStringParameterArray : IParameterArray {
        new IStringParameter this[int index] { get; }
    }
}
