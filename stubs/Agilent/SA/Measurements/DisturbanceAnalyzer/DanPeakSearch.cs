// Stand-in for the host's disturbance analyzer peak search: moves a marker to the highest point of its
// trace, to the next lower peak or to the minimum.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer {
    public class DanPeakSearch {
        private readonly DanMeasurement _meas;

        public DanPeakSearch(DanMeasurement meas) {
            _meas = meas;
        }

        private SAListValue<float> Trace(int index) {
            return _meas.DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.DataTrace)[_meas.MarkerDataHandler.GetMarkerTrace(index)].Value;
        }

        private void MoveTo(int index, int point) {
            if (point < 0)
                return;
            double step = _meas.DataDictionary.SafeGet<ITimeParameter>(NameStrings.MeasTime).Value;
            _meas.MarkerDataHandler.MarkerStateDataArray[index].Value = true;
            if (MarkerDepInfos.MarkerType.Off.Equals(_meas.MarkerDataHandler.MarkerTypeDataArray[index].Value))
                _meas.MarkerDataHandler.MarkerTypeDataArray[index].Value = MarkerDepInfos.MarkerType.normal;
            _meas.MarkerDataHandler.SetMarkerAbsXPosition(index, point * step);
            _meas.MarkerDataHandler.SyncYSCPIandValue(index);
        }

        /// <summary>Peak search for marker (from 1): the highest point of its trace.</summary>
        public void DoPeak(int marker) {
            SAListValue<float> values = Trace(marker - 1);
            int best = -1;
            for (int i = 0; i < values.Count; i++)
                if (best < 0 || values[i] > values[best]) best = i;
            MoveTo(marker - 1, best);
        }

        /// <summary>Next Peak: the highest local peak below the marker's level.</summary>
        public void NextPeak(int marker) {
            SAListValue<float> values = Trace(marker - 1);
            double current = _meas.MarkerDataHandler.GetMarkerAbsYPosition(marker - 1);
            int best = -1;
            for (int i = 0; i < values.Count; i++) {
                bool peak = (i == 0 || values[i] > values[i - 1]) && (i == values.Count - 1 || values[i] >= values[i + 1]);
                if (peak && values[i] < current && (best < 0 || values[i] > values[best])) best = i;
            }
            MoveTo(marker - 1, best);
        }

        /// <summary>Minimum search: the lowest point of the trace.</summary>
        public void MinSearch(int marker) {
            SAListValue<float> values = Trace(marker - 1);
            int best = -1;
            for (int i = 0; i < values.Count; i++)
                if (best < 0 || values[i] < values[best]) best = i;
            MoveTo(marker - 1, best);
        }
    }
}
