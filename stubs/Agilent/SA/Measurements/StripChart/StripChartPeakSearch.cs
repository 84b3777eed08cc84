// Stand-in for the host's strip chart peak search: puts a marker (turned on if off) on the highest
// point of its trace.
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
            if (values.Count == 0)
                return;
            int peak = 0;
            for (int i = 1; i < values.Count; i++)
                if (values[i] > values[peak]) peak = i;
            double step = d.SafeGet<ITimeParameter>(Agilent.SA.Names.MeasTime).Value;
            markers.MarkerXDataArray[index].Value = -(values.Count - 1 - peak) * step;
            markers.SyncYSCPIandValue(index);
        }
    }
}
