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

        /// <summary>The marker's band function: off, noise, band power or band density.</summary>
        public new MarkerFunctionType GetMarkerFunctionType(int marker) {
            IParameterArray a = _data.SafeGet<IParameterArray>(AcpNames.MarkerFunctionType);
            return a == null || marker < 0 || marker >= a.Size ? MarkerFunctionType.Off : (MarkerFunctionType)Convert.ToInt32(a[marker].Value);
        }
    }
}
