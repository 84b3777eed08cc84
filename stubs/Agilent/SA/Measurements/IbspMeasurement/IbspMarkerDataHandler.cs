// Stand-in for the host's marker data handler of the Bluetooth in-band spurious measurement: the
// WLAN one's markers and searches, with the marker function read as a Bluetooth marker function.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.IbspMeasurement {
    public class IbspMarkerDataHandler : WlanIbspMeasurement.IbspMarkerDataHandler {
        private readonly IDataDictionary _data;

        public IbspMarkerDataHandler(IDataDictionary data, Func<int, double, double> valueAt, Func<int, Tuple<double, double>> range)
            : base(data, valueAt, range) {
            _data = data;
        }

        /// <summary>The marker's band function, as the marker function keys number it: 1 noise, 2 band power, 3 band density, else off.</summary>
        public new BluetoothEnums.MarkerFunctionType GetMarkerFunctionType(int marker) {
            IParameterArray a = _data.SafeGet<IParameterArray>(IBSpuriousNames.MarkerFunctionType);
            int f = a == null || marker < 0 || marker >= a.Size ? 0 : Convert.ToInt32(a[marker].Value);
            switch (f) {
                case 1: return BluetoothEnums.MarkerFunctionType.Noise;
                case 2: return BluetoothEnums.MarkerFunctionType.Band;
                case 3: return BluetoothEnums.MarkerFunctionType.BandNoise;
                default: return BluetoothEnums.MarkerFunctionType.OFF;
            }
        }
    }
}
