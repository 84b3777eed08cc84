// Stand-in for the host's MarkerYParameter: holds a marker's Y value.
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public class MarkerYParameter : AmplitudeParameter, IMarkerYParameter {
        public MarkerYParameter(string name, double value, double min, double max) : base(name, value, min, max) {
        }
    }
}
