// Stand-in for the host's limit line handler: tests trace 1 (or each limit's trace) against the displayed limit lines.
using System;
using System.Collections;
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Spectrum;
using Keysight.SA.Data;

namespace Agilent.SA.GPSA {
    public class LimitHandler {
        private readonly IDataDictionary _data;
        private readonly GpsaEngine _engine;

        public LimitHandler(IDataDictionary data, GpsaEngine engine) {
            _data = data;
            _engine = engine;
        }

        /// <summary>0 when no limit is tested, 1 when every tested trace passes, 2 when one fails.</summary>
        public int CLimit(bool update) {
            IBooleanParameter test = _data["LimitTest"] as IBooleanParameter;
            IBooleanParameterArray display = _data["LimitDisplay"] as IBooleanParameterArray;
            if (test == null || !test.Value || display == null) return 0;
            IIntParameterArray traces = _data["LimitTrace"] as IIntParameterArray;
            IEnumParameterArray types = _data["LimitType"] as IEnumParameterArray;
            IListParameterArray xs = _data["LimitX"] as IListParameterArray;
            IListParameterArray uppers = _data["LimitUpper"] as IListParameterArray;
            IListParameterArray lowers = _data["LimitLower"] as IListParameterArray;
            bool any = false;
            for (int i = 0; i < display.Size; i++) {
                if (!display[i].Value) continue;
                any = true;
                SpectrumTrace trace = _engine.Traces[System.Math.Max(0, (traces != null ? traces[i].Value : 1) - 1)];
                bool upper = types == null || !Convert.ToString(types[i].Value).StartsWith("Lower");
                List<double> x = Points(xs, i);
                List<double> y = Points(upper ? uppers : lowers, i);
                if (!Passes(trace, x, y, upper)) return 2;
            }
            return any ? 1 : 0;
        }

        /// <summary>The value of limit line index (0-based) at x, NaN where it has no points.</summary>
        public double LimitAt(int index, double x) {
            IEnumParameterArray types = _data["LimitType"] as IEnumParameterArray;
            bool upper = types == null || index >= types.Size || !Convert.ToString(types[index].Value).StartsWith("Lower");
            List<double> xs = Points(_data["LimitX"] as IListParameterArray, index);
            List<double> ys = Points((upper ? _data["LimitUpper"] : _data["LimitLower"]) as IListParameterArray, index);
            int n = System.Math.Min(xs.Count, ys.Count);
            for (int k = 0; k + 1 < n; k++)
                if (x >= xs[k] && x <= xs[k + 1] && xs[k + 1] != xs[k])
                    return ys[k] + (ys[k + 1] - ys[k]) * (x - xs[k]) / (xs[k + 1] - xs[k]);
            return double.NaN;
        }

        // The limit between two points is a straight line; the trace fails where it crosses it.
        private static bool Passes(SpectrumTrace trace, List<double> x, List<double> y, bool upper) {
            int n = System.Math.Min(x.Count, y.Count);
            if (n == 0 || !trace.HasData) return true;
            for (int i = 0; i < trace.Data.Length; i++) {
                double f = trace.XAt(i);
                for (int k = 0; k + 1 < n; k++) {
                    if (f < x[k] || f > x[k + 1] || x[k + 1] == x[k]) continue;
                    double limit = y[k] + (y[k + 1] - y[k]) * (f - x[k]) / (x[k + 1] - x[k]);
                    if (upper ? trace.Data[i] > limit : trace.Data[i] < limit) return false;
                }
            }
            return true;
        }

        private static List<double> Points(IListParameterArray lists, int index) {
            List<double> points = new List<double>();
            IParameterArray array = lists;
            IEnumerable values = array != null && index >= 0 && index < array.Size ? array[index].Value as IEnumerable : null;
            if (values != null)
                foreach (object v in values) points.Add(Convert.ToDouble(v));
            return points;
        }
    }
}
