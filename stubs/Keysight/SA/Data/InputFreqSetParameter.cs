// Stand-in for the host's input frequency setting: the center frequency parameter of the input
// (a frequency parameter that also holds the input's frequency set).
namespace Keysight.SA.Data {
    public class InputFreqSetParameter : FrequencyParameter {
        public InputFreqSetParameter(string name, double value, double min, double max) : base(name, value, min, max) {
        }
    }
}
