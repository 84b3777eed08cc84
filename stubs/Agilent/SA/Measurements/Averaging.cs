// Stand-in for the host's averaging annotation: "Avg|Hold: count/number" while averaging is on.
using Agilent.SA.Application;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public static class Averaging {
        public static string GetAvgHoldAnnotation(IMeasurement meas) {
            if (meas == null || meas.DataDictionary == null) return string.Empty;
            IBooleanParameter state = meas.DataDictionary["Average State"] as IBooleanParameter;
            IIntParameter count = meas.DataDictionary["Average Counter"] as IIntParameter;
            IIntParameter number = meas.DataDictionary["Average Number"] as IIntParameter;
            if (state == null || !state.Value || count == null || number == null) return string.Empty;
            return "Avg|Hold: " + count.Value + "/" + number.Value;
        }
    }
}
