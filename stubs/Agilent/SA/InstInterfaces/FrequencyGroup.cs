// Stand-in for the host's frequency parameter group: center, span, start and stop kept consistent, plus auto tune.
using System;
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public class FrequencyGroup {
        /// <summary>The narrowest span: a center keeps half of it from each frequency limit.</summary>
        public const double MinSpan = 10;
        private bool _updating;

        public FrequencyGroup(IFrequencyParameter center, IFrequencyParameter span, IFrequencyParameter start, IFrequencyParameter stop) {
            Center = center;
            Span = span;
            Start = start;
            Stop = stop;
            Center.AfterValueChanged += (s, e) => FromCenterSpan();
            Span.AfterValueChanged += (s, e) => FromCenterSpan();
            Start.AfterValueChanged += (s, e) => FromStartStop(true);
            Stop.AfterValueChanged += (s, e) => FromStartStop(false);
            AutoTune = new ImmediateAction("AutoTune", new Action(DoAutoTune)) { DisabledErrorMessage = "Auto tune is not available while the source is on" };
            FromCenterSpan();
        }

        public IFrequencyParameter Center { get; private set; }
        public IFrequencyParameter Span { get; private set; }
        public IFrequencyParameter Start { get; private set; }
        public IFrequencyParameter Stop { get; private set; }
        public ImmediateAction AutoTune { get; private set; }

        /// <summary>Raised after the four frequencies are consistent again.</summary>
        public event EventHandler FrequencyChanged;

        private void FromCenterSpan() {
            if (_updating) return;
            _updating = true;
            try {
                // The span shrinks when start or stop would pass the frequency limits; a center at a
                // limit moves in by half the narrowest span, so a span never shrinks to zero span.
                double lo = Start.MinValue, hi = Stop.MaxValue;
                double half = Span.Value / 2;
                if (half > 0) Center.Value = System.Math.Max(lo + MinSpan / 2, System.Math.Min(hi - MinSpan / 2, Center.Value));
                half = System.Math.Min(half, System.Math.Max(0, Center.Value - lo));
                half = System.Math.Min(half, System.Math.Max(0, hi - Center.Value));
                if (half * 2 != Span.Value) Span.Value = half * 2;
                Start.Value = Center.Value - half;
                Stop.Value = Center.Value + half;
            } finally {
                _updating = false;
            }
            FrequencyChanged?.Invoke(this, EventArgs.Empty);
        }

        private void FromStartStop(bool startMoved) {
            if (_updating) return;
            _updating = true;
            try {
                // A start at or above stop (or stop at or below start) moves the other end so the span
                // stays (zero span stays zero), both ends within the frequency limits.
                if (Stop.Value <= Start.Value) {
                    double span = System.Math.Min(Span.Value, Stop.MaxValue - Start.MinValue);
                    if (startMoved) {
                        Stop.Value = Start.Value + span;
                        Start.Value = Stop.Value - span;
                    } else {
                        Start.Value = Stop.Value - span;
                        Stop.Value = Start.Value + span;
                    }
                }
                Span.Value = Stop.Value - Start.Value;
                Center.Value = (Start.Value + Stop.Value) / 2;
            } finally {
                _updating = false;
            }
            FrequencyChanged?.Invoke(this, EventArgs.Empty);
        }

        // Auto tune centres the span on the strongest signal of the last sweep.
        private void DoAutoTune() {
            Func<double> peak = PeakFrequency;
            if (peak != null) Center.Value = peak();
        }

        /// <summary>Where the strongest signal of the last sweep is; set by the engine.</summary>
        public Func<double> PeakFrequency { get; set; }
    }
}
