// Stand-in for the host's numeric parameter: a value kept within MinValue..MaxValue, shown with its unit.
using System;
using System.Globalization;

namespace Keysight.SA.Data {
    public abstract class NumericParameter<T> : Parameter<T>, INumericParameter<T> where T : IComparable<T> {
        private T _min;
        private T _max;

        protected NumericParameter(string name, T value, T min, T max, string unit) : base(name, value) {
            _min = min;
            _max = max;
            Unit = unit;
            DefaultValue = value;
        }

        private T _defaultValue;

        /// <summary>The value the parameter was made with (a result still at it has not been measured).</summary>
        public T DefaultValue {
            get { return _defaultValue; }
            set {
                bool changed = !Equals(_defaultValue, value);
                _defaultValue = value;
                if (changed) DefaultValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Raised when the default value changes (a coupled default follows another setting).</summary>
        public event EventHandler DefaultValueChanged;

        /// <summary>The step of the up/down keys and of the knob.</summary>
        public IStepProvider StepProvider { get; set; }
        public IStepProvider RpgProvider { get; set; }
        public int RpgTicksPerRevolution { get; set; }

        public string Unit { get; set; }
        public IAccuracy Accuracy { get; set; }
        public string FormatString { get; set; }

        /// <summary>The unit text FormattedValue writes after the number.</summary>
        public string FormattedValueSuffix {
            get { return Unit ?? string.Empty; }
            set { Unit = value; }
        }

        public event EventHandler MinValueChanged;
        public event EventHandler MaxValueChanged;

        public T MinValue {
            get { return _min; }
            set {
                if (Equals(_min, value)) return;
                _min = value;
                MinValueChanged?.Invoke(this, EventArgs.Empty);
                Value = Value;
            }
        }

        public T MaxValue {
            get { return _max; }
            set {
                if (Equals(_max, value)) return;
                _max = value;
                MaxValueChanged?.Invoke(this, EventArgs.Empty);
                Value = Value;
            }
        }

        protected override T Coerce(T value) {
            // NaN stands for "no value" (an empty peak table row, a marker without a reading).
            if (value is double && double.IsNaN((double)(object)value)) return value;
            if (value.CompareTo(_min) < 0) return _min;
            if (value.CompareTo(_max) > 0) return _max;
            return value;
        }

        public override string FormattedValue {
            get {
                double v = Convert.ToDouble(Value, CultureInfo.InvariantCulture);
                if (!string.IsNullOrEmpty(FormatString)) return UnitFormat.FormatWith(FormatString, Value);
                if (Accuracy == null) return UnitFormat.Format(v, Unit);
                return string.IsNullOrEmpty(Unit) ? Accuracy.Format(v) : Accuracy.Format(v) + " " + Unit;
            }
        }

        object INumericParameter.MinValue {
            get { return MinValue; }
            set { MinValue = (T)System.Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture); }
        }

        object INumericParameter.MaxValue {
            get { return MaxValue; }
            set { MaxValue = (T)System.Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture); }
        }
    }
}
