// Stand-in for the host's IDoubleParameterArray: real-valued settings by index.
using System.Collections;
using Agilent.SA.InstInterfaces;

namespace Keysight.SA.Data {
    public interface IDoubleParameterArray : INumericParameterArray {
        new IDoubleParameter this[int index] { get; }
        // The element parameters, read by index.
        IList Value { get; }
    }
}
