// Stand-in for the host's harmonics results: the trace (400 points a measured harmonic, side by
// side), each harmonic's frequency, level and level relative to the fundamental, and the total
// harmonic distortion; raises TraceUpdated and ResultsComplete as a measurement completes, and
// TraceUpdated to a new listener when a trace is there.
using System;

namespace Agilent.SA.Measurements.Harmonics {
    public class HarmonicsResults {
        /// <summary>Trace points each measured harmonic takes.</summary>
        public const int PointsPerSegment = 400;

        public struct HarmonicData {
            /// <summary>1 for the fundamental, 2 for the second harmonic, ...</summary>
            public int Number;
            public double Frequency;
            public double Amplitude;
            /// <summary>Level below the fundamental, dBc.</summary>
            public double RelativeAmplitude;
        }

        private EventHandler _traceUpdated;
        public event EventHandler TraceUpdated {
            add { _traceUpdated += value; if (Y.Length > 0) value(this, EventArgs.Empty); }
            remove { _traceUpdated -= value; }
        }
        public event EventHandler ResultsComplete;

        public double[] Y { get; private set; } = new double[0];
        public HarmonicData[] Harmonic { get; private set; } = new HarmonicData[0];
        public int NumValidSegments { get { return Harmonic.Length; } }
        /// <summary>Total harmonic distortion, percent (NaN before a measurement).</summary>
        public double ThdPercent { get; private set; } = double.NaN;
        /// <summary>Total harmonic distortion, dBc.</summary>
        public double ThdDbc { get; private set; } = double.NaN;

        /// <summary>Takes a completed measurement's harmonics (the fundamental first) and trace.</summary>
        public void Complete(HarmonicData[] harmonics, double[] y) {
            Harmonic = harmonics;
            Y = y;
            double fundamental = 0, rest = 0;
            foreach (HarmonicData h in harmonics) {
                double watts = Math.Pow(10, h.Amplitude / 10);
                if (h.Number == 1) fundamental += watts; else rest += watts;
            }
            ThdPercent = fundamental > 0 ? 100 * Math.Sqrt(rest / fundamental) : double.NaN;
            ThdDbc = fundamental > 0 && rest > 0 ? 10 * Math.Log10(rest / fundamental) : double.NaN;
            _traceUpdated?.Invoke(this, EventArgs.Empty);
            ResultsComplete?.Invoke(this, EventArgs.Empty);
        }
    }
}
