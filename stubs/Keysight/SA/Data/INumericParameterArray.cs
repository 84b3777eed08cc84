// Stand-in for the host's INumericParameterArray: an array of numeric parameters (integers, doubles, frequencies, ...).
using Agilent.SA.InstInterfaces;

namespace Keysight.SA.Data {
    public interface INumericParameterArray : IParameterArray {
    }
}
