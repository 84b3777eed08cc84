// Stand-in for the host's strip chart limit check: with a detector's limit line on, its current
// power is tested against the limit (LimitResults: off, pass, fail).
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.StripChart {
    public class StripChartLimitHandler {
        private readonly IDataDictionary _data;

        public StripChartLimitHandler(IDataDictionary data) {
            _data = data;
        }

        public int CLimit() {
            var display = _data.SafeGet<IBooleanParameterArray>(Agilent.SA.Names.BargraphLimitDisplay);
            var limit = _data.SafeGet<IAmplitudeParameterArray>(Agilent.SA.Names.BargraphLimitAmplitude);
            var states = _data.SafeGet<IBooleanParameterArray>(Agilent.SA.Names.BargraphState);
            var curr = _data.SafeGet<IAmplitudeParameterArray>(Agilent.SA.Names.CurrDetectorPower);
            int result = LimitResults.OFF;
            for (int i = 0; i < StripChartMeasurement.TRACE_NUM; i++) {
                if (!display[i].Value || !states[i].Value)
                    continue;
                if (curr[i].Value > limit[i].Value)
                    return LimitResults.FAIL;
                result = LimitResults.PASS;
            }
            return result;
        }
    }
}
