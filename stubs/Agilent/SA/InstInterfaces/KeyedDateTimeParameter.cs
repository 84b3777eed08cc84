// Stand-in for the host's KeyedDateTimeParameter: per key, a time of day that with the keyed date gives the epoch second and fraction.
using System;
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public class KeyedDateTimeParameter : KeyedParameter {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private readonly KeyedIntParameter _date;

        public KeyedDateTimeParameter(string name, KeyedIntParameter date, KeyedTimeParameter epochSecond, KeyedTimeParameter epochFraction)
            : base(name, n => new TimeOfDayParameter(n, 0)) {
            _date = date;
            EpochSecond = epochSecond;
            EpochFraction = epochFraction;
        }

        public KeyedTimeParameter EpochSecond { get; private set; }
        public KeyedTimeParameter EpochFraction { get; private set; }

        // Writes the key's entered date and time of day as seconds since 1970 (whole part and fraction).
        public void CalculateEpochTime(string key) {
            double seconds = EnteredEpochTime(key);
            double whole = System.Math.Floor(seconds);
            ((IDoubleParameter)EpochSecond.GetKeyedParameter(key)).Value = whole;
            ((IDoubleParameter)EpochFraction.GetKeyedParameter(key)).Value = seconds - whole;
        }

        public bool DateTimeMatchesEpochTime(string key) {
            double epoch = ((IDoubleParameter)EpochSecond.GetKeyedParameter(key)).Value
                + ((IDoubleParameter)EpochFraction.GetKeyedParameter(key)).Value;
            return System.Math.Abs(epoch - EnteredEpochTime(key)) < 1e-6;
        }

        private double EnteredEpochTime(string key) {
            DateParameter date = _date.GetKeyedParameter(key) as DateParameter;
            DateTime day = date != null ? DateTime.SpecifyKind(date.Date, DateTimeKind.Utc) : Epoch;
            double timeOfDay = ((IDoubleParameter)GetKeyedParameter(key)).Value;
            return (day - Epoch).TotalSeconds + timeOfDay;
        }
    }
}
