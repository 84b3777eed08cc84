// Stand-in for the host's Tx band spur marker data: the markers sit on the shown segment's spectrum or
// limit line, x the offset from the carrier in Hz (the graph's axis); y is that trace's value at the nearest point; a peak search moves a marker to
// the trace's highest point.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.TxSpur {
    public class TxSpurMarkerDataHandler : MarkerDataHandlerBase {
        public TxSpurMarkerDataHandler(int markerCount, IDataDictionary data) : base(markerCount, data) {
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

        /// <summary>Puts marker index at x (Hz) on its trace, and its y at the trace's value there.</summary>
        public override void SetMarkerAbsXPosition(int index, double x) {
            int i = PointOf(x);
            MarkerXDataArray[index].Value = Measurement.ShownStart + (Measurement.ShownStop - Measurement.ShownStart) * i / (TxSpurMeasurement.Points - 1);
            m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition")[index].Value = i;
            MarkerYDataArray[index].Value = TraceOf(index)[i];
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
