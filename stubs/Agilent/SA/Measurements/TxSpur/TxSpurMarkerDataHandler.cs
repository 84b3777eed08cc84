// Stand-in for the host's Tx band spur marker data: the markers sit on the shown segment's spectrum or
// limit line, x the offset from the carrier in Hz (the graph's axis); y is that trace's value at the nearest point; a peak search moves a marker to
// the trace's highest point.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.TxSpur {
    public class TxSpurMarkerDataHandler : MarkerDataHandlerBase {
        private readonly bool[] _delta;

        public TxSpurMarkerDataHandler(int markerCount, IDataDictionary data) : base(markerCount, data) {
            _delta = new bool[markerCount];
            IIntParameterArray references = data.SafeGet<IIntParameterArray>("ReferenceTo");
            for (int i = 0; i < markerCount; i++) {
                int index = i;
                // Each marker refers to the next (the last to the first).
                SetMarkerReference(i, (i + 1) % markerCount + 1);
                references[i].Value = GetMarkerReference(i);
                MarkerTypeDataArray[i].AfterValueChanged += (s, e) => OnTypeChanged(index);
                MarkerXDataArray[i].AfterValueChanged += (s, e) => Level(index);
            }
        }

        /// <summary>The marker's kind as the screen draws it: the marker panel's Delta is its Reference (delta) marker.</summary>
        public new MarkerDepInfos.MarkerType GetMarkerType(int index) {
            MarkerDepInfos.MarkerType type = base.GetMarkerType(index);
            return type == MarkerDepInfos.MarkerType.Delta ? MarkerDepInfos.MarkerType.Reference : type;
        }

        private int Ref(int index) { return GetMarkerReference(index) - 1; }

        private bool IsDelta(int index) { return GetMarkerType(index) == MarkerDepInfos.MarkerType.Reference && Ref(index) != index; }

        /// <summary>The offset the marker stands at: a delta marker's X value is its distance from its reference's.</summary>
        public override double GetMarkerAbsXPosition(int index) {
            return MarkerXDataArray[index].Value + (IsDelta(index) ? MarkerXDataArray[Ref(index)].Value : 0);
        }

        // A marker made delta turns its reference on where it stands and reads 0 from it; made normal again, it keeps its place.
        private void OnTypeChanged(int index) {
            bool delta = IsDelta(index);
            if (delta == _delta[index]) return;
            _delta[index] = delta;
            int r = Ref(index);
            if (!delta) {
                MarkerXDataArray[index].Value += MarkerXDataArray[r].Value;
                return;
            }
            if (base.GetMarkerType(r) != MarkerDepInfos.MarkerType.Normal) MarkerTypeDataArray[r].Value = MarkerDepInfos.MarkerType.Normal;
            MarkerXDataArray[r].Value = MarkerXDataArray[index].Value;
            MarkerStateDataArray[r].Value = true;
            MarkerXDataArray[index].Value = 0;
            Level(index);
        }

        // The marker's level, a delta marker's less its reference's.
        private void Level(int index) {
            if (Measurement == null) return;
            double y = GetMarkerAbsYPosition(index);
            // A delta marker's value is a level difference: a number, which the readout gives in dB.
            ((AmplitudeParameter)MarkerYDataArray[index]).Unit = IsDelta(index) ? "" : "dBm";
            MarkerYDataArray[index].Value = IsDelta(index) ? y - GetMarkerAbsYPosition(Ref(index)) : y;
        }

        private TxSpurMeasurement Measurement { get; set; }

        internal void Attach(TxSpurMeasurement measurement) { Measurement = measurement; }

        private double[] TraceOf(int index) {
            return Measurement.ShownTrace((MarkerTraces)m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum")[index].Value);
        }

        /// <summary>The point of the trace nearest x (Hz).</summary>
        public int PointOf(double x) {
            double span = Measurement.ShownStop - Measurement.ShownStart;
            int i = span == 0 ? 0 : (int)System.Math.Round((x - Measurement.ShownStart) / span * (TxSpurMeasurement.Points - 1));
            return System.Math.Max(0, System.Math.Min(TxSpurMeasurement.Points - 1, i));
        }

        public override double GetMarkerAbsYPosition(int index) {
            return TraceOf(index)[PointOf(GetMarkerAbsXPosition(index))];
        }

        /// <summary>Puts marker index at x (Hz) on its trace, and its y at the trace's value there (a delta marker's from its reference's).</summary>
        public override void SetMarkerAbsXPosition(int index, double x) {
            int i = PointOf(x);
            m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition")[index].Value = i;
            MarkerXDataArray[index].Value = Measurement.ShownStart + (Measurement.ShownStop - Measurement.ShownStart) * i / (TxSpurMeasurement.Points - 1)
                - (IsDelta(index) ? MarkerXDataArray[Ref(index)].Value : 0);
            Level(index);
        }

        /// <summary>Peak search: marker (from 1) to the highest point of its trace, turned on.</summary>
        public void MaxSearch(int marker) {
            double[] trace = TraceOf(marker - 1);
            int peak = 0;
            for (int i = 1; i < trace.Length; i++)
                if (trace[i] > trace[peak]) peak = i;
            MarkerStateDataArray[marker - 1].Value = true;
            SetMarkerAbsXPosition(marker - 1, Measurement.ShownStart + (Measurement.ShownStop - Measurement.ShownStart) * peak / (TxSpurMeasurement.Points - 1));
        }
    }
}
