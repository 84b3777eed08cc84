// Stand-in for the host's marker table helper: copies the engine's marker levels into the marker table's Y readouts.
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Spectrum {
    public static class MarkerTableUtil {
        public static void TableYUpdateMarkerY(IDataDictionary data, GPSA.GpsaEngine engine) {
            IMarkerYParameterArray table = data["MarkerTableY"] as IMarkerYParameterArray;
            IMarkerYParameterArray y = data["MarkerY"] as IMarkerYParameterArray;
            for (int i = 0; i < engine.Markers.Count; i++) {
                GPSA.EngineMarker m = engine.Markers[i];
                if (!m.On || double.IsNaN(m.Y)) continue;
                if (table != null && i < table.Size) table[i].Value = m.Y;
                if (y != null && i < y.Size) y[i].Value = m.Y;
            }
        }
    }
}
