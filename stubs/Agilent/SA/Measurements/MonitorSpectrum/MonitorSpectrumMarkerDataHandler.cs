// Stand-in for the host's monitor spectrum marker data: the marker state of the monitor spectrum's result traces.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.ChannelPower;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.MonitorSpectrum {
    public class MonitorSpectrumMarkerDataHandler : MarkerDataHandlerBase {
        private readonly MonitorSpecMeasurement _meas;

        public MonitorSpectrumMarkerDataHandler(MonitorSpecMeasurement meas) : base(MarkerGroup.Count, meas.DataDictionary) {
            _meas = meas;
        }

        public MarkerFunctionType GetMarkerFunctionType(int index) {
            IEnumParameterArray types = m_data.SafeGet<IEnumParameterArray>(NameStrings.MarkerFunctionType);
            return types == null ? MarkerFunctionType.Off : (MarkerFunctionType)types[index].Value;
        }

        /// <summary>The band width of marker index's function.</summary>
        public double GetBandSpan(int index) {
            IDoubleParameterArray spans = m_data.SafeGet<IDoubleParameterArray>(NameStrings.MarkerBandSpan);
            return spans == null ? 0 : spans[index].Value;
        }

        public void MarkerAllOff() {
            for (int i = 0; i < MarkerCount; i++) MarkerStateDataArray[i].Value = false;
        }

        /// <summary>Moves marker (from 1) to the highest point of the trace it reads and turns it on.</summary>
        public void PeakSearch(int marker) {
            int index = marker - 1;
            IEnumParameterArray traces = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            int trace = traces == null ? 0 : System.Convert.ToInt32(traces[index].Value) - 1;
            SAListParameterArray<float> results = (SAListParameterArray<float>)m_data["ResultTraceArray"];
            float[] values = results[System.Math.Max(0, trace)].Value;
            if (values == null || values.Length == 0) return;
            int best = 0;
            for (int i = 1; i < values.Length; i++) if (values[i] > values[best]) best = i;
            TraceHolder holder = _meas.ResultTraceHolders[System.Math.Max(0, trace)];
            double step = values.Length > 1 ? holder.Span / (values.Length - 1) : 0;
            MarkerStateDataArray[index].Value = true;
            MarkerXDataArray[index].Value = holder.StartFrequency + best * step;
            MarkerYDataArray[index].Value = values[best];
        }
    }
}
