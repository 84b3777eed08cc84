// Stand-in for the host's marker data of the DVB-T/H EVM measurement: the DTMB one's marker positions, values and
// peak searches, on the DVB-T/H traces (polar, MER, amplitude, phase and group delay by subcarrier, spectrum, impulse
// response, MER against time).
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement {
    public class MarkerDataHandler : DTMBEvmMeasurement.MarkerDataHandler {
        public MarkerDataHandler(IDataDictionary data) : base(data) {
        }

        protected override string TraceName(int markerTrace, out bool pairs) {
            MarkerTrace trace = (MarkerTrace)markerTrace;
            pairs = trace == MarkerTrace.IQMeasuredPolar;
            switch (trace) {
                case MarkerTrace.IQMeasuredPolar: return "ResIqMeas";
                case MarkerTrace.IQMerVsCarr: return "MERvsCarrier";
                case MarkerTrace.IQSpectrum: return "Spectrum";
                case MarkerTrace.ChanfreqRespAmptdVsCarr: return "AmpvsCarrier";
                case MarkerTrace.ChanFreqRespPhaseVsCarr: return "PhasevsCarrier";
                case MarkerTrace.ChanFreqRespGrdelayVsCarr: return "GDvsCarrier";
                case MarkerTrace.MerVsTime: return "MERvsTime";
                default: return "AmpvsTime";
            }
        }

        protected override string SpanOf(int markerTrace) {
            MarkerTrace trace = (MarkerTrace)markerTrace;
            return trace == MarkerTrace.IQSpectrum ? "Spectrum" : trace == MarkerTrace.IQAmptdVsRsms ? "ErrVsTime" : null;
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
