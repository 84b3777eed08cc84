// Stand-in for the host's WLAN modulation accuracy measurement: its data dictionary (every name the WLAN
// EVM presentation reads) and its marker data handler.
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Types;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.WlanEvm {
    public class WlanEvmMeasurement : MeasurementBase {
        private readonly WlanEVMMarkerDataHandler _markers;

        public WlanEvmMeasurement() : base("WlanEvm") {
            IDataDictionary d = DataDictionary;
            CommonMeasParameters.Fill(d);
            Enum(d, "WLANRadioStd", WLANRadioStandard.IEEE802_11a);
            Freq(d, "Center Frequency", 2.412e9, 10e6, 6e9);
            Freq(d, "CarrierFreqSegment1", 5.21e9, 10e6, 6e9);
            Freq(d, "CarrierFreqSegment2", 5.69e9, 10e6, 6e9);
            Enum(d, NameStrings.IfGainLevel, IfGainState.Low);
            Rel(d, NameStrings.IfGainValue, 0, -20, 40);
            Enum(d, NameStrings.ViewSelect, ViewSelect.OFDMIQErrorSingle);
            Enum(d, NameStrings.SegmentNumber, SegmentType.Segment1);
            Bool(d, "Calculate Climits Fail", false);
            Bool(d, "DirtyMarker", false);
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
