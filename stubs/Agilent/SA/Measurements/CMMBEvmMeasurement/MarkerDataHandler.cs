// Stand-in for the host's marker data of the CMMB EVM measurement: the DTMB one's marker positions, values and
// peak searches, on the CMMB traces (polar, MER, amplitude, phase and group delay by subcarrier, impulse response).
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement {
    public class MarkerDataHandler : DTMBEvmMeasurement.MarkerDataHandler {
        public MarkerDataHandler(IDataDictionary data) : base(data) {
        }

        protected override string TraceName(int markerTrace, out bool pairs) {
            MarkerTrace trace = (MarkerTrace)markerTrace;
            pairs = trace == MarkerTrace.PolarTrace;
            switch (trace) {
                case MarkerTrace.PolarTrace: return "ResIqMeas";
                case MarkerTrace.MERvsCarr: return "MERvsCarrier";
                case MarkerTrace.AmpvsCarr: return "AmpvsCarrier";
                case MarkerTrace.PhasevsCarr: return "PhasevsCarrier";
                case MarkerTrace.GDvsCarr: return "GDvsCarrier";
                default: return "AmpvsTime";
            }
        }

        protected override string SpanOf(int markerTrace) {
            MarkerTrace trace = (MarkerTrace)markerTrace;
            return trace == MarkerTrace.CHIMP || trace == MarkerTrace.AmpvsTime ? "ErrVsTime" : null;
        }

        // The graphs by subcarrier number their subcarriers from the middle one (-1538 to 1538).
        protected override double FirstX(int markerTrace, int n, out double step) {
            step = 1;
            return SpanOf(markerTrace) != null || (MarkerTrace)markerTrace == MarkerTrace.PolarTrace ? 0 : -((n - 1) / 2);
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
