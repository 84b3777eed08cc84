// Stand-in for the host's monitor spectrum marker data: the marker state of the monitor spectrum's result traces; a
// marker's level is read off its trace at its frequency; a delta marker's frequency and value are from its reference
// marker (Relative To).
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
            SetMarkerAbsXPosition(index, holder.StartFrequency + best * step);
            SyncMarkerY(index);
        }

        private bool IsDelta(int index) {
            return GetMarkerType(index) == MarkerDepInfos.MarkerType.Delta && GetMarkerReference(index) - 1 != index;
        }

        /// <summary>A marker's (from 0) frequency: a delta marker holds its offset from its reference marker.</summary>
        public override double GetMarkerAbsXPosition(int index) {
            double x = MarkerXDataArray[index].Value;
            for (int i = index, hops = 0; IsDelta(i) && hops < MarkerCount; hops++) {
                i = GetMarkerReference(i) - 1;
                x += MarkerXDataArray[i].Value;
            }
            return x;
        }

        public override void SetMarkerAbsXPosition(int index, double x) {
            MarkerXDataArray[index].Value = IsDelta(index) ? x - GetMarkerAbsXPosition(GetMarkerReference(index) - 1) : x;
        }

        /// <summary>The level of the marker's (from 0) trace at the point nearest its frequency.</summary>
        public override double GetMarkerAbsYPosition(int index) {
            IEnumParameterArray traces = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            int trace = System.Math.Max(0, traces == null ? 0 : System.Convert.ToInt32(traces[index].Value) - 1);
            float[] values = ((SAListParameterArray<float>)m_data["ResultTraceArray"])[trace].Value;
            TraceHolder holder = _meas.ResultTraceHolders[trace];
            if (values == null || values.Length == 0 || holder.Span <= 0) return MarkerYDataArray[index].Value;
            int point = (int)System.Math.Round((GetMarkerAbsXPosition(index) - holder.StartFrequency) / holder.Span * (values.Length - 1));
            return values[System.Math.Max(0, System.Math.Min(values.Length - 1, point))];
        }

        /// <summary>The reference marker (from 1) of a marker (from 0): the Marker panel's Relative To.</summary>
        public new int GetMarkerReference(int index) {
            return m_data.SafeGet<IIntParameterArray>("ReferenceTo")[index].Value;
        }

        /// <summary>Writes a marker's (from 0) level into its value: a delta marker's less its reference marker's.</summary>
        public void SyncMarkerY(int index) {
            double y = GetMarkerAbsYPosition(index);
            if (GetMarkerType(index) == MarkerDepInfos.MarkerType.Delta)
                y -= GetMarkerAbsYPosition(GetMarkerReference(index) - 1);
            MarkerYDataArray[index].Value = y;
        }
    }
}
