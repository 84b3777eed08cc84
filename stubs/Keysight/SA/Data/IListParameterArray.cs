// Stand-in for the host's IListParameterArray: list parameters by index (one per limit line, ...).
using Agilent.SA.InstInterfaces;

namespace Keysight.SA.Data {
    public interface IListParameterArray : IParameterArray {
        new IListParameter this[int index] { get; }
    }
}
