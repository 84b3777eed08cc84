// Stand-in for the host's IMarkerYParameter: a marker's Y readout (amplitude in the Y axis unit).
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public interface IMarkerYParameter : IAmplitudeParameter {
    }
}
