// Stand-in for the host's marker data handler of the Bluetooth ACP measurement: the in-band emission
// one's markers and searches, with the band function as the ACP marker function menu writes it.
using System;
using Agilent.SA.InstInterfaces;
using AcpNames = Agilent.SA.Measurements.AcpMeasurement.Constants.Names;

namespace Agilent.SA.Measurements.AcpMeasurement {
    public class AcpMarkerDataHandler : IbemMeasurement.IbemMarkerDataHandler {
        private readonly IDataDictionary _data;

        public AcpMarkerDataHandler(IDataDictionary data, Func<int, double, double> valueAt, Func<int, Tuple<double, double>> range)
            : base(data, valueAt, range) {
            _data = data;
        }

        /// <summary>The marker's kind as the screen's graphs take it: normal or delta (from the marker panel's or the
        /// Peak Search panel's key), off while the marker is off.</summary>
        public new MarkerDepInfos.MarkerType GetMarkerType(int marker) {
            IParameterArray types = _data.SafeGet<IParameterArray>("MarkerTypeEnum"), states = _data.SafeGet<IParameterArray>("MarkerState");
            if (types == null || marker < 0 || marker >= types.Size || !(bool)states[marker].Value) return MarkerDepInfos.MarkerType.Off;
            switch ((MarkerDepInfos.MarkerType)Convert.ToInt32(types[marker].Value)) {
                case MarkerDepInfos.MarkerType.Off: return MarkerDepInfos.MarkerType.Off;
                case MarkerDepInfos.MarkerType.Delta:
                case MarkerDepInfos.MarkerType.DeltaMarker: return MarkerDepInfos.MarkerType.DeltaMarker;
                default: return MarkerDepInfos.MarkerType.NormalMarker;
            }
        }

        /// <summary>The marker's band function: off, noise, band power or band density.</summary>
        public new MarkerFunctionType GetMarkerFunctionType(int marker) {
            IParameterArray a = _data.SafeGet<IParameterArray>(AcpNames.MarkerFunctionType);
            return a == null || marker < 0 || marker >= a.Size ? MarkerFunctionType.Off : (MarkerFunctionType)Convert.ToInt32(a[marker].Value);
        }
    }
}
