// Stand-in for the host's time-of-day parameter: seconds after midnight, shown as hh:mm:ss.
using System;

namespace Keysight.SA.Data {
    public class TimeOfDayParameter : NumericParameter<double>, ITimeOfDayParameter {
        public TimeOfDayParameter(string name, double seconds) : base(name, seconds, 0, 86399, "s") {
        }

        public string FormattedString {
            get { return TimeSpan.FromSeconds(Math.Floor(Value)).ToString(@"hh\:mm\:ss"); }
        }

        public override string FormattedValue { get { return FormattedString; } }
    }
}
