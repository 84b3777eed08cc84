// Stand-in for the host's TOI results: the trace and the four tones (lower product, lower tone,
// upper tone, upper product) with the intercepts, raising TraceUpdated and ResultsComplete as a
// measurement completes.
using System;

namespace Agilent.SA.Measurements.Toi {
    public class ToiResults {
        public struct ToneData {
            public double Frequency;
            public double Amplitude;
            public double RelativeAmplitude;
            public double Toi;
        }

        private EventHandler _traceUpdated;
        /// <summary>Raised as a sweep completes; a new listener gets the last trace at once, as the running sweep would hand it on.</summary>
        public event EventHandler TraceUpdated {
            add { _traceUpdated += value; if (X.Length > 0) value(this, EventArgs.Empty); }
            remove { _traceUpdated -= value; }
        }
        public event EventHandler ResultsComplete;

        public double[] X { get; private set; } = new double[0];
        public double[] Y { get; private set; } = new double[0];
        public ToneData[] Tone { get; } = new ToneData[4];
        public bool ZeroSpan { get; private set; }
        /// <summary>The worse (lower) of the two intercepts.</summary>
        public double Toi { get; private set; } = double.NaN;
        /// <summary>Difference of the two tones' levels, in dB.</summary>
        public double Delta { get; private set; } = double.NaN;

        /// <summary>Takes a completed measurement's trace and tones.</summary>
        public void Complete(double[] x, double[] y, ToneData[] tones, bool zeroSpan) {
            X = x;
            Y = y;
            Array.Copy(tones, Tone, 4);
            ZeroSpan = zeroSpan;
            Toi = Math.Min(Tone[0].Toi, Tone[3].Toi);
            Delta = Tone[2].Amplitude - Tone[1].Amplitude;
            _traceUpdated?.Invoke(this, EventArgs.Empty);
            ResultsComplete?.Invoke(this, EventArgs.Empty);
        }
    }
}
