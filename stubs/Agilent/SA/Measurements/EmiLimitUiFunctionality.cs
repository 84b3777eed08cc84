// Stand-in for the host's limit line actions of the EMI measurements: copy a line, build one from a
// trace, delete lines, and fit the x axis to the selected line.
using System;
using Agilent.SA.Measurements.FrequencyScan;

namespace Agilent.SA.Measurements {
    public class EmiLimitUiFunctionality {
        private readonly FreqScanLimitHandler _limits;
        private readonly Func<int, double, double> _traceValueAt;
        private readonly Func<double> _start, _stop;
        private readonly Func<int> _selected;
        private const int BuildPoints = 50;

        /// <param name="selected">The selected limit line (from 1).</param>
        public EmiLimitUiFunctionality(FreqScanLimitHandler limits, Func<int, double, double> traceValueAt, Func<double> start, Func<double> stop, Func<int> selected) {
            _limits = limits;
            _traceValueAt = traceValueAt;
            _start = start;
            _stop = stop;
            _selected = selected;
        }

        /// <summary>The x range the display was last fitted to by ScaleXAxis.</summary>
        public double XAxisStart { get; private set; }
        public double XAxisStop { get; private set; }
        public event EventHandler XAxisScaled;

        public void CopyLimit(int dest, object source) {
            FreqScanLimit from = _limits[Convert.ToInt32(source)], to = _limits[dest];
            to.X = (float[])from.X.Clone();
            to.Y = new System.Collections.Generic.List<float>(from.Y);
            to.MarginY = (float[])from.MarginY.Clone();
            to.Changed = true;
        }

        /// <summary>The line takes the trace's levels at points spread evenly across the scan.</summary>
        public void BuildFromTrace(int dest, int trace) {
            FreqScanLimit to = _limits[dest];
            double start = _start(), stop = _stop();
            float[] x = new float[BuildPoints];
            var y = new System.Collections.Generic.List<float>();
            for (int i = 0; i < BuildPoints; i++) {
                x[i] = (float)(start + (stop - start) * i / (BuildPoints - 1));
                double v = _traceValueAt(trace, x[i]);
                y.Add((float)(double.IsNaN(v) ? 0 : v));
            }
            to.X = x;
            to.Y = y;
            to.MarginY = new float[BuildPoints];
            to.Changed = true;
        }

        public void DeleteLimit(int index) {
            FreqScanLimit l = _limits[index];
            l.X = new float[0];
            l.Y.Clear();
            l.MarginY = new float[0];
            l.On = false;
            l.Changed = true;
        }

        public void DeleteAllLimits() {
            for (int i = 0; i < _limits.Length; i++)
                DeleteLimit(i);
        }

        /// <summary>Fits the x axis to the frequencies of the selected line.</summary>
        public void ScaleXAxis() {
            FreqScanLimit l = _limits[_selected() - 1];
            if (l.TraceLength == 0) return;
            XAxisStart = l.X[0];
            XAxisStop = l.X[l.TraceLength - 1];
            XAxisScaled?.Invoke(this, EventArgs.Empty);
        }
    }
}
