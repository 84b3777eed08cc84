// Stand-in for the host's marker data of the digital cable EVM measurement: the DTMB one's marker positions, values
// and peak searches, on the digital cable traces (polar, errors by symbol, channel response by frequency, impulse
// response).
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement {
    public class MarkerDataHandler : DTMBEvmMeasurement.MarkerDataHandler {
        public MarkerDataHandler(IDataDictionary data) : base(data) {
        }

        protected override string TraceName(int markerTrace, out bool pairs) {
            MarkerTrace trace = (MarkerTrace)markerTrace;
            pairs = trace == MarkerTrace.PolarTrace;
            switch (trace) {
                case MarkerTrace.PolarTrace: return "ResIqMeasDataV";
                case MarkerTrace.EVMVSym: return "ResEvmV";
                case MarkerTrace.MagErrorVSym: return "ResMagErrV";
                case MarkerTrace.PhErrorVSym: return "ResPhaseErrV";
                case MarkerTrace.AmptdVsFreq: return "ResAmpVsFreqV";
                case MarkerTrace.PhaseVsFreq: return "ResPhaseVsFreqV";
                case MarkerTrace.GroupDelayVsFreq: return "GDvsCarrier";
                default: return "ResChannelResponseV";
            }
        }

        protected override string SpanOf(int markerTrace) {
            return (MarkerTrace)markerTrace == MarkerTrace.AmptdVsTime ? "ErrVsTime" : null;
        }

        /// <summary>The trace's values under the marker, where the marker is drawn.</summary>
        public ListValue GetMarkerAbsYPosList(int marker) {
            return GetMarkerAbsYList(marker);
        }
    }
}
