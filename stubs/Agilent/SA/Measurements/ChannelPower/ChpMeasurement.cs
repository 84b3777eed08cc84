// Stand-in for the host's channel power measurement: the channel power and its density in the integration bandwidth around the center frequency.
// The input is the family's carrier (ChpMeasurementBase.Carrier); the swept engine adds its noise floor.
namespace Agilent.SA.Measurements.ChannelPower {
    public class ChpMeasurement : ChpMeasurementBase {
        public ChpMeasurement() : this(MeasMode.Spectrum) {
        }

        public ChpMeasurement(MeasMode mode) : this(mode, 3e6, 2e6) {
            Start();
        }

        /// <summary>A variant that adds its own settings, then calls Start.</summary>
        protected ChpMeasurement(MeasMode mode, double span, double integBw) : base(mode, span, integBw) {
            Engine.Signal = Carrier;
        }
    }
}
