// Stand-in for the host's parameter base: holds a named value, raises Before/AfterValueChanged only when it changes.
using System;
using System.Globalization;

namespace Keysight.SA.Data {
    public abstract class Parameter<T> : DataObject, IParameter<T>, IScpiFactoryObject {
        private T _value;
        private bool _enabled = true;

        protected Parameter(string name, T value) {
            Name = name;
            Key = name;
            DisplayName = name;
            _value = value;
            PreviousValue = value;
        }

        public string Name { get; private set; }
        public string Key { get; set; }
        public string DisplayName { get; set; }
        public string DisabledErrorMessage { get; set; }
        public Agilent.SA.Serialize.SaveRecallTypeValue SaveRecallType { get; set; }
        public Agilent.SA.InstInterfaces.IParameterArray ParameterArray { get; set; }
        public T PreviousValue { get; private set; }
        /// <summary>Whether the user sees the parameter; a hidden one only holds a value for the code.</summary>
        public bool CustomerVisible { get; set; } = true;
        private T _default;
        private string _format;
        T IParameter<T>.DefaultValue { get { return _default; } set { _default = value; } }
        string IDataObject.FormatString { get { return _format; } set { _format = value; } }

        public event EventHandler DataTouched;
        public event EventHandler BeforeValueChanged;
        public override event EventHandler AfterValueChanged;
        public event EventHandler EnabledChanged;
        /// <summary>Raised when the value's shown text changes (after each change of the value).</summary>
        public event EventHandler FormattedValueChanged;

        public T Value {
            get { return _value; }
            set {
                T v = Coerce(value);
                DataTouched?.Invoke(this, EventArgs.Empty);
                if (Equals(_value, v)) return;
                BeforeValueChanged?.Invoke(this, EventArgs.Empty);
                PreviousValue = _value;
                _value = v;
                AfterValueChanged?.Invoke(this, EventArgs.Empty);
                FormattedValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        object IDataObject.Value {
            get { return Value; }
            set { Value = FromObject(value); }
        }

        public bool Enabled {
            get { return _enabled; }
            set {
                if (_enabled == value) return;
                _enabled = value;
                EnabledChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public virtual string FormattedValue {
            get { return Convert.ToString(_value, CultureInfo.InvariantCulture); }
        }

        // Limits or choices the value must keep to.
        protected virtual T Coerce(T value) { return value; }

        protected virtual T FromObject(object value) {
            if (value is T) return (T)value;
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        public override string ToString() { return FormattedValue; }
    }
}
