// Stand-in for the host's strip chart marker data: the markers' state, type, time, level, trace and
// reference in the measurement's dictionary; a marker's level is read off its trace at its time (a delta
// marker's value is its level less its reference marker's).
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.StripChart {
    public class StripChartMarkerDataHandler : MarkerDataHandlerBase {
        private readonly StripChartMeasurement _meas;

        public StripChartMarkerDataHandler(StripChartMeasurement meas) : base(StripChartMeasurement.MARKER_NUM, meas.DataDictionary) {
            _meas = meas;
        }

        /// <summary>The selected marker, from 1.</summary>
        public Agilent.SA.Graph.MarkerNumber GetSelectedMarker() {
            return new Agilent.SA.Graph.MarkerNumber(m_data.SafeGet<IIntParameter>("SelectedMarker").Value);
        }

        public bool GetMarkerState(int index) {
            return MarkerStateDataArray[index].Value;
        }

        public MarkerDepInfos.MarkerType GetMarkerType(uint index) {
            return GetMarkerType((int)index);
        }

        /// <summary>The trace (from 0) the marker stands on.</summary>
        public int GetMarkerTrace(int index) {
            object trace = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum")[index].Value;
            switch (System.Convert.ToString(trace)) {
                case "General2": return 1;
                case "General3": return 2;
                default: return 0;
            }
        }

        public void MarkerAllOff() {
            IEnumParameterArray types = MarkerTypeDataArray;
            for (int i = 0; i < MarkerCount; i++)
                types[i].Value = MarkerDepInfos.MarkerType.Off;
        }

        /// <summary>The marker's level on its trace at its time (the newest point at time 0).</summary>
        public override double GetMarkerAbsYPosition(int index) {
            var traces = m_data.SafeGet<SAListParameterArray<float>>(NameStrings.DataTrace);
            SAListValue<float> values = traces[GetMarkerTrace(index)].Value;
            if (values.Count == 0)
                return MarkerYDataArray[index].Value;
            double step = m_data.SafeGet<ITimeParameter>(Agilent.SA.Names.MeasTime).Value;
            int back = (int)System.Math.Round(-GetMarkerAbsXPosition(index) / step);
            int point = System.Math.Max(0, System.Math.Min(values.Count - 1, values.Count - 1 - back));
            return values[point];
        }

        /// <summary>The reference marker (from 1) of a marker (from 0): the Marker panel's Relative To.</summary>
        public new int GetMarkerReference(int index) {
            return m_data.SafeGet<IIntParameterArray>("ReferenceTo")[index].Value;
        }

        /// <summary>Writes the marker's level (a delta marker's, less its reference marker's) into its value and its SCPI value.</summary>
        public void SyncYSCPIandValue(int index) {
            double y = GetMarkerAbsYPosition(index);
            if (GetMarkerType(index) == MarkerDepInfos.MarkerType.Delta)
                y -= GetMarkerAbsYPosition(GetMarkerReference(index) - 1);
            MarkerYDataArray[index].Value = y;
            m_data.SafeGet<IAmplitudeParameterArray>(NameStrings.MarkerYScpi)[index].Value = y;
        }
    }
}
