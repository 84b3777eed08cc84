// Stand-in for the host's monitor spectrum marker data: the marker state of the monitor spectrum's result traces.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.ChannelPower;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.MonitorSpectrum {
    public class MonitorSpectrumMarkerDataHandler : MarkerDataHandlerBase {
        private readonly MonitorSpecMeasurement _meas;

        public MonitorSpectrumMarkerDataHandler(MonitorSpecMeasurement meas) : base(MarkerGroup.Count, meas.DataDictionary) {
            _meas = meas;
            IIntParameterArray references = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
            for (int i = 0; i < MarkerCount; i++) {
                int m = i;
                SetMarkerReference(m, references[m].Value);
                references[m].AfterValueChanged += (s, e) => SetMarkerReference(m, references[m].Value);
            }
        }

        /// <summary>The level where the marker is drawn: a delta marker's over its reference's.</summary>
        public override double GetMarkerAbsYPosition(int index) {
            int reference = Reference(index);
            return base.GetMarkerAbsYPosition(index) + (reference < 0 ? 0 : base.GetMarkerAbsYPosition(reference));
        }

        /// <summary>Where the marker stands: a delta marker's X value is its distance from its reference's.</summary>
        public override double GetMarkerAbsXPosition(int index) {
            int reference = Reference(index);
            return base.GetMarkerAbsXPosition(index) + (reference < 0 ? 0 : GetMarkerAbsXPosition(reference));
        }

        /// <summary>Moves the marker to x (a delta marker's X value then its distance from its reference).</summary>
        public override void SetMarkerAbsXPosition(int index, double x) {
            int reference = Reference(index);
            base.SetMarkerAbsXPosition(index, x - (reference < 0 ? 0 : GetMarkerAbsXPosition(reference)));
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
            int reference = Reference(index);
            MarkerYDataArray[index].Value = values[best] - (reference < 0 ? 0 : GetMarkerAbsYPosition(reference));
        }

        private readonly bool[] _delta = new bool[MarkerGroup.Count];

        // The reference (from 0) of a delta marker, or -1.
        private int Reference(int index) {
            int reference = GetMarkerReference(index) - 1;
            return _delta[index] && reference != index && reference >= 0 && reference < MarkerCount ? reference : -1;
        }

        /// <summary>A marker turned Delta leaves its reference where it stood, on its trace and turned on, and reads its
        /// level and X against it (none at first); turned back, its X is its own again.</summary>
        public void TypeChanged(int index) {
            bool was = _delta[index];
            _delta[index] = MarkerDepInfos.MarkerType.Delta.Equals(MarkerTypeDataArray[index].Value);
            int reference = Reference(index), from = GetMarkerReference(index) - 1;
            if (was && !_delta[index] && from >= 0 && from < MarkerCount && from != index)
                MarkerXDataArray[index].Value += GetMarkerAbsXPosition(from);
            if (was || reference < 0) return;
            IEnumParameterArray traces = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            traces[reference].Value = traces[index].Value;
            MarkerTypeDataArray[reference].Value = MarkerDepInfos.MarkerType.Normal;
            MarkerXDataArray[reference].Value = MarkerXDataArray[index].Value;
            MarkerYDataArray[reference].Value = base.GetMarkerAbsYPosition(index);
            MarkerYDataArray[index].Value = 0;
            MarkerXDataArray[index].Value = 0;
        }
    }
}
