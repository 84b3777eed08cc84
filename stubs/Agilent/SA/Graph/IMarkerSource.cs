// Stand-in glue: what the engine stand-in implements so GPSADisplay.UpdateMarkers can read its markers.
using System.Collections.Generic;

namespace Agilent.SA.Graph {
    public interface IMarkerSource {
        IEnumerable<GraphMarker> GetMarkers();
    }
}
