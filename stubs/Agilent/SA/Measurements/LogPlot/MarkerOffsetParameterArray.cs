// Stand-in for the host's log plot marker positions: offset frequencies (Hz) whose FormattedValueSuffix (the
// delta marker scale's decades or octaves, or none) is written after the value and its unit, not in the unit's place.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LogPlot {
    public class MarkerOffsetParameterArray : ParameterArray<MarkerOffsetParameterArray.Offset>, IFrequencyParameterArray {
        public MarkerOffsetParameterArray(string name, int count, double value, double min, double max) : base(name, count, n => new Offset(n, value, min, max)) {
        }

        IDoubleParameter IDoubleParameterArray.this[int index] { get { return this[index]; } }

        public class Offset : FrequencyParameter, IDoubleParameter {
            private string _suffix = string.Empty;

            public Offset(string name, double value, double min, double max) : base(name, value, min, max) {
                FormatString = "{0:A4}Hz";
            }

            string IDoubleParameter.FormattedValueSuffix { get { return _suffix; } set { _suffix = value ?? string.Empty; } }

            public override string FormattedValue {
                get { return base.FormattedValue + (_suffix.Length > 0 ? " " + _suffix : string.Empty); }
            }
        }
    }
}
