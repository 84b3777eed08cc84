// Stand-in for the host's span parameter group: span, zero span, last span, full span and the span/RBW ratio.
using System;
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public class SpanGroup {
        private double _lastSpan;
        private double _currentSpan;

        public SpanGroup(IFrequencyParameter span, IBooleanParameter zeroSpan, IFrequencyParameter lastSpan,
            IDoubleParameter spanRbwRatio, IBooleanParameter spanRbwRatioMode, double fullSpan) {
            Span = span;
            ZeroSpan = zeroSpan;
            LastSpan = lastSpan;
            SpanRbwRatio = spanRbwRatio;
            SpanRbwRatioMode = spanRbwRatioMode;
            FullSpan = fullSpan;
            _currentSpan = span.Value;
            _lastSpan = span.Value;
            ZeroSpan.Value = span.Value == 0;
            Span.AfterValueChanged += OnSpanChanged;
        }

        public IFrequencyParameter Span { get; private set; }
        public IBooleanParameter ZeroSpan { get; private set; }
        public IFrequencyParameter LastSpan { get; private set; }
        public IDoubleParameter SpanRbwRatio { get; private set; }
        public IBooleanParameter SpanRbwRatioMode { get; private set; }
        public double FullSpan { get; private set; }
        /// <summary>The center frequency, moved to the middle of the full span by Full Span; null leaves it.</summary>
        public IFrequencyParameter Center { get; set; }
        public double FullSpanCenter { get; set; }

        public void DoFullSpan() {
            // Center first, so the full span fits the frequency limits around it.
            if (Center != null) Center.Value = FullSpanCenter;
            Span.Value = FullSpan;
        }

        // Swaps the span with the one before its last change.
        public void DoLastSpan() {
            Span.Value = _lastSpan;
        }

        private void OnSpanChanged(object sender, EventArgs e) {
            _lastSpan = _currentSpan;
            _currentSpan = Span.Value;
            LastSpan.Value = _lastSpan;
            ZeroSpan.Value = Span.Value == 0;
        }
    }
}
