// Stand-in for the host's RelativeAmplitudeParameter: holds a relative amplitude (dB) within its limits.
namespace Keysight.SA.Data {
    public class RelativeAmplitudeParameter : NumericParameter<double>, IRelativeAmplitudeParameter {
        public RelativeAmplitudeParameter() : this("Relative Amplitude", 0, -1000, 1000) {
        }

        public RelativeAmplitudeParameter(string name, double value, double min, double max) : base(name, value, min, max, "dB") {
        }
    }
}
