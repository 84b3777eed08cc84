// Stand-in for the host's noise source: the kinds of noise source the analyzer can drive.
namespace Agilent.SA.InstInterfaces {
    public class NoiseSource {
        public enum NoiseSourceType {
            Normal,
            SNS
        }
    }
}
