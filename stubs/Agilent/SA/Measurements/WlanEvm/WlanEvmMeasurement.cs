// Stand-in for the host's WLAN modulation accuracy measurement: its data dictionary (every name the WLAN
// EVM presentation reads) and its marker data handler.
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.WlanEvm {
    public class WlanEvmMeasurement : MeasurementBase {
        private readonly WlanEVMMarkerDataHandler _markers;

        public WlanEvmMeasurement() : base("WlanEvm") {
            IDataDictionary d = DataDictionary;
            _markers = new WlanEVMMarkerDataHandler(d, index => new float[0]);
            RememberPresets();
        }

        /// <summary>Set when a new result is there; the views clear it once drawn.</summary>
        public bool IsResultsUpdated { get; set; }

        public WlanEVMMarkerDataHandler MarkerDataHandler { get { return _markers; } }

        /// <summary>The 802.11n constellation's state positions.</summary>
        public List<System.Drawing.PointF> Ofdm11nStatePos { get; } = new List<System.Drawing.PointF>();

        public void DoAutoBestEVM() {
        }
    }
}
