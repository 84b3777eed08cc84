// Stand-in for the host's disturbance analyzer marker data: the markers' state, type, time, trace and
// reference in the measurement's dictionary; a marker's level is read off its trace at its time (none before a run).
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer {
    public class DanMarkerDataHandler : MarkerDataHandlerBase {
        public DanMarkerDataHandler(IDataDictionary data) : base(DanMeasurement.MARKER_NUM, data) {
        }

        public bool GetMarkerState(int index) {
            return MarkerStateDataArray[index].Value;
        }

        /// <summary>The trace (from 0) the marker stands on: Peak (trace 1) or QPeak (trace 2).</summary>
        public int GetMarkerTrace(int index) {
            int trace = System.Convert.ToInt32(m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum")[index].Value) - 1;
            return System.Math.Max(0, System.Math.Min(DanMeasurement.TRACE_NUM - 1, trace));
        }

        /// <summary>The point of the marker's trace at time x (s from the start), -1 when the trace holds none.</summary>
        public int PointAt(int index, double x) {
            SAListValue<float> values = m_data.SafeGet<SAListParameterArray<float>>(NameStrings.DataTrace)[GetMarkerTrace(index)].Value;
            if (values.Count == 0)
                return -1;
            double step = m_data.SafeGet<ITimeParameter>(NameStrings.MeasTime).Value;
            return System.Math.Max(0, System.Math.Min(values.Count - 1, (int)System.Math.Round(x / step)));
        }

        /// <summary>The marker's level on its trace at its time; none (NaN) while the trace holds no point.</summary>
        public override double GetMarkerAbsYPosition(int index) {
            int point = PointAt(index, GetMarkerAbsXPosition(index));
            if (point < 0)
                return double.NaN;
            return m_data.SafeGet<SAListParameterArray<float>>(NameStrings.DataTrace)[GetMarkerTrace(index)].Value[point];
        }

        /// <summary>The reference marker (from 1) of a marker (from 0): the Marker panel's Relative To.</summary>
        public new int GetMarkerReference(int index) {
            return m_data.SafeGet<IIntParameterArray>("ReferenceTo")[index].Value;
        }

        /// <summary>Writes the marker's level (a delta marker's, less its reference marker's) into its value, its readout and its SCPI value.</summary>
        public void SyncYSCPIandValue(int index) {
            double y = GetMarkerAbsYPosition(index);
            if (GetMarkerType(index) == MarkerDepInfos.MarkerType.Ref)
                y -= GetMarkerAbsYPosition(GetMarkerReference(index) - 1);
            MarkerYDataArray[index].Value = y;
            m_data.SafeGet<IAmplitudeParameterArray>(NameStrings.MarkerYScpi)[index].Value = y;
            m_data.SafeGet<IMarkerYParameterArray>("MarkerY")[index].Value = y;
        }
    }
}
