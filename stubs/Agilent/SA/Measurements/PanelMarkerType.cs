// Stand-in helper of the host's marker handling: how a measurement whose graphs call their markers NormalMarker and
// DeltaMarker takes the marker panel's type keys, and places a delta marker's reference.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public static class PanelMarkerType {
        /// <summary>The marker panel's Normal and Delta, written for marker, become the graphs' NormalMarker and DeltaMarker
        /// (written back, which raises the type's change again): false then, true when the type is already the graphs'.</summary>
        public static bool Take(IDataDictionary d, int marker) {
            IParameterArray types = (IParameterArray)d["MarkerTypeEnum"];
            if (!Equals(types[marker].Value, MarkerDepInfos.MarkerType.Normal) && !Equals(types[marker].Value, MarkerDepInfos.MarkerType.Delta))
                return true;
            types[marker].Value = Equals(types[marker].Value, MarkerDepInfos.MarkerType.Normal) ? MarkerDepInfos.MarkerType.NormalMarker : MarkerDepInfos.MarkerType.DeltaMarker;
            return false;
        }

        /// <summary>Turns the reference marker (from 0) of a delta marker on, as a normal marker (of the given type), on its
        /// trace where it stands (at x where the delta marker's X value is relative).</summary>
        public static void PlaceReference(IDataDictionary d, int marker, int reference, double? x = null,
            MarkerDepInfos.MarkerType type = MarkerDepInfos.MarkerType.NormalMarker) {
            ((IParameterArray)d["MarkerTraceEnum"])[reference].Value = ((IParameterArray)d["MarkerTraceEnum"])[marker].Value;
            ((IDoubleParameterArray)d["MarkerXValue"])[reference].Value = x ?? ((IDoubleParameterArray)d["MarkerXValue"])[marker].Value;
            ((IParameterArray)d["MarkerTypeEnum"])[reference].Value = type;
            ((IBooleanParameterArray)d["MarkerState"])[reference].Value = true;
        }
    }
}
