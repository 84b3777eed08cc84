// Stand-in for the GSM engine's ARFCN arithmetic: a channel number's frequency in the set radio band, the
// downlink for a base station and the uplink for a mobile, and back (the nearest channel).
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public class ArfcnManager {
        private readonly IDataDictionary _data;

        public ArfcnManager(IDataDictionary data) {
            _data = data;
        }

        public double ArfcnToFrequency(int arfcn) {
            double firstUplink, duplex; int first;
            Band(out first, out firstUplink, out duplex);
            return firstUplink + 0.2e6 * (arfcn - first) + (IsBts() ? duplex : 0);
        }

        public int FrequencyToArfcn(double frequency) {
            double firstUplink, duplex; int first;
            Band(out first, out firstUplink, out duplex);
            return first + (int)System.Math.Round((frequency - (IsBts() ? duplex : 0) - firstUplink) / 0.2e6);
        }

        private bool IsBts() {
            IEnumParameter device = _data == null ? null : _data["Radio Device"] as IEnumParameter;
            return device == null || (RadioDevice)device.Value != RadioDevice.Ms;
        }

        /// <summary>The band's first channel number, that channel's uplink frequency and the uplink to downlink distance.</summary>
        private void Band(out int first, out double firstUplink, out double duplex) {
            IEnumParameter band = _data == null ? null : _data["RadioBand"] as IEnumParameter;
            switch (band == null ? GsmRadioBand.Pgsm : (GsmRadioBand)band.Value) {
                case GsmRadioBand.Dcs1800: first = 512; firstUplink = 1710.2e6; duplex = 95e6; break;
                case GsmRadioBand.Pcs1900: first = 512; firstUplink = 1850.2e6; duplex = 80e6; break;
                case GsmRadioBand.Gsm850: first = 128; firstUplink = 824.2e6; duplex = 45e6; break;
                case GsmRadioBand.Gsm450: first = 259; firstUplink = 450.6e6; duplex = 10e6; break;
                case GsmRadioBand.Gsm480: first = 306; firstUplink = 479.0e6; duplex = 10e6; break;
                default: first = 0; firstUplink = 890.0e6; duplex = 45e6; break;
            }
        }
    }
}
