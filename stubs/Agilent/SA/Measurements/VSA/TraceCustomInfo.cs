// Stand-in for the host's VSA trace custom info: the band power results of the markers on a trace.
using System;

namespace Agilent.SA.Measurements.VSA {
    public class TraceCustomInfo {
        private readonly TraceViewBase _trace;

        public TraceCustomInfo(TraceViewBase trace) {
            _trace = trace;
        }

        /// <summary>The band power of marker marker0 (0-based): the power summed over the trace's points, in dBm.</summary>
        public void BndPwrResultAt(short marker0, out double value, out string unit) {
            double[] y = _trace.Compute();
            double mw = 0;
            foreach (double v in y) mw += Math.Pow(10, v / 10);
            value = mw > 0 ? 10 * Math.Log10(mw) : -200;
            unit = "dBm";
        }
    }
}
