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

        // The channel response stands at frequencies: its points split the symbol rate about the centre frequency in 1023 steps.
        protected override double FirstX(int markerTrace, int n, out double step) {
            MarkerTrace trace = (MarkerTrace)markerTrace;
            step = 1;
            if (trace != MarkerTrace.AmptdVsFreq && trace != MarkerTrace.PhaseVsFreq && trace != MarkerTrace.GroupDelayVsFreq) return 0;
            double rate = m_data.SafeGet<IFrequencyParameter>("Symbol Rate").Value;
            if (rate <= 0) return 0;
            step = rate / 1023;
            return m_data.SafeGet<IFrequencyParameter>("Center Frequency").Value - rate / 2;
        }

        /// <summary>The trace's values under the marker, where the marker is drawn.</summary>
        public ListValue GetMarkerAbsYPosList(int marker) {
            return GetMarkerAbsYList(marker);
        }
    }
}
