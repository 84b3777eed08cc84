// Stand-in for the engine's limit test of the noise figure measurement: with Limit Test on, each
// shown limit line with points checks its trace's last results (upper: no value above the line,
// lower: none below it, the line interpolated between its points).
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure {
    public class NFLimitHandler {
        private readonly NoiseFigureMeasurement m_Meas;

        public NFLimitHandler(NoiseFigureMeasurement meas) {
            m_Meas = meas;
        }

        /// <summary>0 when there is no limit result, 1 when every line passes, 2 when one fails.</summary>
        public int CLimit() {
            IDataDictionary d = m_Meas.DataDictionary;
            if (!d.SafeGet<IBooleanParameter>("LimitTest").Value || m_Meas.Frequencies == null) return 0;
            bool tested = false;
            for (int i = 0; i < NoiseFigureMeasurement.LimitCount; i++) {
                if (!d.SafeGet<IBooleanParameterArray>("LimitDisplay")[i].Value) continue;
                bool upper = (Types.LimitUpperLower)d.SafeGet<IEnumParameterArray>("LimitType")[i].Value == Types.LimitUpperLower.Upper;
                double[] x = Points(d, "LimitX", i);
                double[] y = Points(d, upper ? "LimitUpper" : "LimitLower", i);
                if (x.Length == 0 || x.Length != y.Length) continue;
                tested = true;
                double[] values = m_Meas.TraceValues(d.SafeGet<IIntParameterArray>("LimitTrace")[i].Value);
                for (int k = 0; k < values.Length && k < m_Meas.Frequencies.Length; k++) {
                    double f = m_Meas.Frequencies[k];
                    if (f < x[0] || f > x[x.Length - 1]) continue;
                    double line = Interpolate(x, y, f);
                    if (upper ? values[k] > line : values[k] < line) return 2;
                }
            }
            return tested ? 1 : 0;
        }

        private static double[] Points(IDataDictionary d, string name, int index) {
            return ((Keysight.Ccl.Api.UI.ListValue)((IDataObject)d.SafeGet<IListParameterArray>(name)[index]).Value).ToDoubleArray();
        }

        private static double Interpolate(double[] x, double[] y, double f) {
            for (int j = 1; j < x.Length; j++)
                if (f <= x[j])
                    return x[j] == x[j - 1] ? y[j] : y[j - 1] + (y[j] - y[j - 1]) * (f - x[j - 1]) / (x[j] - x[j - 1]);
            return y[y.Length - 1];
        }
    }
}
