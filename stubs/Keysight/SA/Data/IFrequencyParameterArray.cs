// Stand-in for the host's IFrequencyParameterArray: frequency settings by index.
using Agilent.SA.InstInterfaces;

namespace Keysight.SA.Data {
    public interface IFrequencyParameterArray : IDoubleParameterArray {
    }
}
