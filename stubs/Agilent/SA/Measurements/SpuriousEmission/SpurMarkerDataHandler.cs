// Stand-in for the host's marker data handler of the spurious emission screens: the in-band spurious markers and
// searches on the selected range's traces, with the marker panel's Delta read as the screen's delta (Reference) marker.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.SpuriousEmission {
    public class SpurMarkerDataHandler : WlanIbspMeasurement.IbspMarkerDataHandler {
        public SpurMarkerDataHandler(IDataDictionary data, Func<int, double, double> valueAt, Func<int, Tuple<double, double>> range)
            : base(data, valueAt, range) {
        }

        /// <summary>The marker's type as the screen draws it: a Delta marker is its Reference marker.</summary>
        public new MarkerDepInfos.MarkerType GetMarkerType(int marker) {
            MarkerDepInfos.MarkerType type = base.GetMarkerType(marker);
            return type == MarkerDepInfos.MarkerType.Delta ? MarkerDepInfos.MarkerType.Reference : type;
        }
    }
}
