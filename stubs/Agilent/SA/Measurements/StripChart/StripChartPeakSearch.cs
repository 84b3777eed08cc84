// Stand-in for the host's strip chart peak search: puts a marker (turned on if off) on the highest
// point of its trace; next peak and min search move it on its trace.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.StripChart {
    public class StripChartPeakSearch {
        private readonly StripChartMeasurement _meas;

        public StripChartPeakSearch(StripChartMeasurement meas) {
            _meas = meas;
        }

        /// <summary>Peak search with the marker (from 1).</summary>
        public void DoPeak(int marker) {
            IDataDictionary d = _meas.DataDictionary;
            int index = marker - 1;
            StripChartMarkerDataHandler markers = _meas.MarkerDataHandler;
            if (!markers.GetMarkerState(index))
                markers.MarkerTypeDataArray[index].Value = MarkerDepInfos.MarkerType.Normal;
            SAListValue<float> values = d.SafeGet<SAListParameterArray<float>>(NameStrings.DataTrace)[markers.GetMarkerTrace(index)].Value;
            int peak = -1;
            for (int i = 0; i < values.Count; i++)
                if (peak < 0 || values[i] > values[peak]) peak = i;
            MoveTo(index, values.Count, peak);
        }

        /// <summary>Next peak with the marker (from 1): the highest peak of its trace below the marker's level.</summary>
        public void NextPeak(int marker) {
            int index = marker - 1;
            SAListValue<float> values = _meas.DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.DataTrace)[_meas.MarkerDataHandler.GetMarkerTrace(index)].Value;
            double current = _meas.MarkerDataHandler.GetMarkerAbsYPosition(index);
            int best = -1;
            for (int i = 0; i < values.Count; i++) {
                bool peak = (i == 0 || values[i] > values[i - 1]) && (i == values.Count - 1 || values[i] >= values[i + 1]);
                if (peak && values[i] < current && (best < 0 || values[i] > values[best])) best = i;
            }
            MoveTo(index, values.Count, best);
        }

        /// <summary>Min search with the marker (from 1): the lowest point of its trace.</summary>
        public void MinSearch(int marker) {
            int index = marker - 1;
            SAListValue<float> values = _meas.DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.DataTrace)[_meas.MarkerDataHandler.GetMarkerTrace(index)].Value;
            int best = -1;
            for (int i = 0; i < values.Count; i++)
                if (best < 0 || values[i] < values[best]) best = i;
            MoveTo(index, values.Count, best);
        }

        // The marker (from 0) to point 'point' of a trace of 'count' points: its time back from the newest point.
        private void MoveTo(int index, int count, int point) {
            if (point < 0) return;
            double step = _meas.DataDictionary.SafeGet<ITimeParameter>(Agilent.SA.Names.MeasTime).Value;
            _meas.MarkerDataHandler.MarkerXDataArray[index].Value = -(count - 1 - point) * step;
            _meas.MarkerDataHandler.SyncYSCPIandValue(index);
        }
    }
}
