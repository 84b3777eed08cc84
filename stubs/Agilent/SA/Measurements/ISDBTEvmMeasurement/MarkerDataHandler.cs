// Stand-in for the host's marker data of the ISDB-T EVM measurement: the DTMB one's marker positions, values and
// peak searches, on the ISDB-T traces (polar, MER, amplitude, phase and group delay by subcarrier, impulse response).
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement {
    public class MarkerDataHandler : DTMBEvmMeasurement.MarkerDataHandler {
        public MarkerDataHandler(IDataDictionary data) : base(data) {
        }

        protected override string TraceName(int markerTrace, out bool pairs) {
            MarkerTrace trace = (MarkerTrace)markerTrace;
            pairs = trace == MarkerTrace.Constellation;
            switch (trace) {
                case MarkerTrace.Constellation: return "ResIqMeas";
                case MarkerTrace.MERvsCarr: return "MERvsCarrier";
                case MarkerTrace.AmpvsFreq: return "AmpvsCarrier";
                case MarkerTrace.PhasevsFreq: return "PhasevsCarrier";
                case MarkerTrace.GroupDelayvsFreq: return "GDvsCarrier";
                default: return "AmpvsTime";
            }
        }

        protected override string SpanOf(int markerTrace) {
            return (MarkerTrace)markerTrace == MarkerTrace.ChannelImpulseResp ? "ErrVsTime" : null;
        }

        /// <summary>The trace's values under the marker, where the marker is drawn.</summary>
        public ListValue GetMarkerAbsYPosList(int marker) {
            return GetMarkerAbsYList(marker);
        }

        /// <summary>The impulse response's X scale changed (time or distance): the marker is kept on a point of the trace.</summary>
        public void updateCirViewXArrayFromXcaleType(int marker) {
            updateMERXArrayFromXcaleType(marker);
        }
    }
}
