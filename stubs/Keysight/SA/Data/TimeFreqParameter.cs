// Stand-in for the host's TimeFreqParameter: holds a frequency (Hz) or a time (s), shown in the unit of InternalUnit.
using Agilent.SA.Types;

namespace Keysight.SA.Data {
    public class TimeFreqParameter : NumericParameter<double>, ITimeFreqParameter {
        private Agilent.SA.Types.TimeFrequencyUnit _internalUnit;

        public TimeFreqParameter() : this("", 0, double.MinValue, double.MaxValue) {
        }

        public TimeFreqParameter(string name, double value, double min, double max) : base(name, value, min, max, "Hz") {
        }

        public Agilent.SA.Types.TimeFrequencyUnit InternalUnit {
            get { return _internalUnit; }
            set {
                _internalUnit = value;
                Unit = value == Agilent.SA.Types.TimeFrequencyUnit.Frequency ? "Hz" : "s";
            }
        }

        public string FormatString { get; set; }
        public IAccuracy FrequencyAccuracy { get; set; }
        public IAccuracy TimeAccuracy { get; set; }
        public Precision FrequencyPrecision { get; set; }
    }
}
