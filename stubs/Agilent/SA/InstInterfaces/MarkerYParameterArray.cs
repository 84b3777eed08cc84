// Stand-in for the host's MarkerYParameterArray: marker Y values by marker index.
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public class MarkerYParameterArray : ParameterArray<MarkerYParameter>, IMarkerYParameterArray {
        public MarkerYParameterArray(string name, int count, double value, double min, double max) : base(name, count, n => new MarkerYParameter(n, value, min, max)) {
        }

        IMarkerYParameter IMarkerYParameterArray.this[int index] { get { return this[index]; } }

        IDoubleParameter IDoubleParameterArray.this[int index] { get { return this[index]; } }
    }
}
