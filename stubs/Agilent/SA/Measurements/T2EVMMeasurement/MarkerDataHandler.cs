// Stand-in for the host's marker data of the DVB-T2 EVM measurement: the DTMB one's marker positions, values and
// peak searches, on the DVB-T2 traces (polar, MER, amplitude, phase and group delay by subcarrier of each
// transmitter, impulse response, MER against time).
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Measurements.T2EVMMeasurement {
    public class MarkerDataHandler : DTMBEvmMeasurement.MarkerDataHandler {
        public MarkerDataHandler(IDataDictionary data) : base(data) {
        }

        protected override string TraceName(int markerTrace, out bool pairs) {
            MarkerTrace trace = (MarkerTrace)markerTrace;
            pairs = trace == MarkerTrace.PolarTrace || trace == MarkerTrace.IqMeasuredConstellation;
            switch (trace) {
                case MarkerTrace.PolarTrace:
                case MarkerTrace.IqMeasuredConstellation: return "IqMeas";
                case MarkerTrace.MERCar:
                case MarkerTrace.QuadMERvsCarrier: return "MERvsCarrier";
                case MarkerTrace.AmpvsCarr:
                case MarkerTrace.ChannelFreqRespAmp:
                case MarkerTrace.ChannelFreqRspDifAmp: return "AmpvsCarrier";
                case MarkerTrace.AmpvsCarrTx2: return "AmpvsCarrier2";
                case MarkerTrace.PhasevsCarr:
                case MarkerTrace.ChannelFreqRespPhase:
                case MarkerTrace.ChannelFreqRspDifPhase: return "PhasevsCarrier";
                case MarkerTrace.PhasevsCarrTx2: return "PhasevsCarrier2";
                case MarkerTrace.GDvsCarr:
                case MarkerTrace.ChannelFreqRespGD:
                case MarkerTrace.ChannelFreqRspDifGD: return "GDvsCarrier";
                case MarkerTrace.GDvsCarrTx2: return "GDvsCarrier2";
                case MarkerTrace.AmpvsTimeTx2: return "AmpvsTime2";
                case MarkerTrace.MERTime:
                case MarkerTrace.MERvsTime: return "MERvsTime";
                default: return "AmpvsTime";
            }
        }

        protected override string SpanOf(int markerTrace) {
            return null;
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
