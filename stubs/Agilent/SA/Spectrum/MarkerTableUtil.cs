// Stand-in for the host's marker table helper: copies the engine's marker levels into the marker table's Y readouts (a delta marker's level less its reference's).
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Spectrum {
    public static class MarkerTableUtil {
        public static void TableYUpdateMarkerY(IDataDictionary data, GPSA.GpsaEngine engine) {
            IMarkerYParameterArray table = data["MarkerTableY"] as IMarkerYParameterArray;
            IMarkerYParameterArray y = data["MarkerY"] as IMarkerYParameterArray;
            IEnumParameterArray modes = data["MarkerMode"] as IEnumParameterArray;
            IIntParameterArray refs = data["MarkerRef"] as IIntParameterArray;
            for (int i = 0; i < engine.Markers.Count; i++) {
                GPSA.EngineMarker m = engine.Markers[i];
                double value = m.Y;
                if (modes != null && refs != null && Equals(modes[i].Value, MarkerMode.Delta))
                    value -= engine.Markers[refs[i].Value - 1].Y;
                if (!m.On || double.IsNaN(value)) continue;
                if (table != null && i < table.Size) table[i].Value = value;
                if (y != null && i < y.Size) y[i].Value = value;
            }
        }
    }
}
