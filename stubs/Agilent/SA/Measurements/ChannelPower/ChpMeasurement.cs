// Stand-in for the host's channel power measurement: the channel power and its density in the integration bandwidth around the center frequency.
// The input is a carrier 10 dB below the reference level at the center frequency, spread flat over the standard's
// channel bandwidth (the integration bandwidth it starts with) and falling 30 dB a tenth of that bandwidth outside it;
// the swept engine adds its noise floor.
using System;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ChannelPower {
    public class ChpMeasurement : ChpMeasurementBase {
        private readonly double _carrierBw;

        public ChpMeasurement() : this(MeasMode.Spectrum) {
        }

        public ChpMeasurement(MeasMode mode) : this(mode, 3e6, 2e6) {
            Start();
        }

        /// <summary>A variant that adds its own settings, then calls Start.</summary>
        protected ChpMeasurement(MeasMode mode, double span, double integBw) : base(mode, span, integBw) {
            _carrierBw = integBw;
            Engine.Signal = Carrier;
        }

        /// <summary>The input's level (dBm in the RBW) at frequency f: the carrier.</summary>
        protected virtual double Carrier(double f) {
            return CarrierLevel(f, ((IFrequencyParameter)DataDictionary["Center Frequency"]).Value, _carrierBw);
        }

        /// <summary>The level (dBm in the RBW) at f of a carrier 10 dB below the reference level, flat over bw around center.</summary>
        protected double CarrierLevel(double f, double center, double bw) {
            double rbw = ((IFrequencyParameter)DataDictionary["Resolution Band Width"]).Value;
            double outside = Math.Max(0, Math.Abs(f - center) - bw / 2);
            return ((IDoubleParameter)DataDictionary["ReferenceLevel"]).Value - 10 + 10 * Math.Log10(rbw / bw) - 300 * outside / bw;
        }
    }
}
