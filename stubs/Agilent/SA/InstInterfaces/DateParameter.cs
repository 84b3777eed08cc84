// Stand-in for the host's DateParameter: a date held as the integer yyyymmdd, shown as yyyy/mm/dd.
using System;
using System.Globalization;
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public class DateParameter : IntParameter {
        public DateParameter(string name, DateTime date) : base(name, ToInt(date), 10101, 99991231) {
        }

        public DateTime Date {
            get { return DateTime.ParseExact(Value.ToString("00000000"), "yyyyMMdd", CultureInfo.InvariantCulture); }
            set { Value = ToInt(value); }
        }

        public string FormattedString {
            get { return Date.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture); }
        }

        public override string FormattedValue { get { return FormattedString; } }

        private static int ToInt(DateTime d) { return d.Year * 10000 + d.Month * 100 + d.Day; }
    }
}
