// Stand-in for the host's marker data handler of the Bluetooth transmit analysis measurement: the in-band spurious one's
// markers and searches over the RF envelope, demod waveform and RF spectrum, with the marker function as the transmit
// analysis marker menu writes it.
using System;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement {
    public class BluetoothMarkerDataHandler : WlanIbspMeasurement.IbspMarkerDataHandler {
        private readonly IDataDictionary _data;

        public BluetoothMarkerDataHandler(IDataDictionary data, Func<int, double, double> valueAt, Func<int, Tuple<double, double>> range)
            : base(data, valueAt, range) {
            _data = data;
        }

        public new MarkerFunctionType GetMarkerFunctionType(int marker) {
            IParameterArray a = _data.SafeGet<IParameterArray>(CBluetoothNames.MarkerFunctionType);
            return a == null || marker < 0 || marker >= a.Size ? MarkerFunctionType.Off : (MarkerFunctionType)Convert.ToInt32(a[marker].Value);
        }
    }
}
