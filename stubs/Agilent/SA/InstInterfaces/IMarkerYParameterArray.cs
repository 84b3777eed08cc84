// Stand-in for the host's IMarkerYParameterArray: marker Y values by marker index.
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public interface IMarkerYParameterArray : IDoubleParameterArray {
        new IMarkerYParameter this[int index] { get; }
    }
}
