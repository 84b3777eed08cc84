// Stand-in for the host's AmplitudeParameter: holds a amplitude (dBm) within its limits.
namespace Keysight.SA.Data {
    public class AmplitudeParameter : NumericParameter<double>, IAmplitudeParameter {
        public AmplitudeParameter(string name, double value, double min, double max) : base(name, value, min, max, "dBm") {
        }
    }
}
