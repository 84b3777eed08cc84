// Stand-in for the host's SAListParameter: a result list parameter (a trace, a vector of symbols); setting a new list raises the change events.
using System;
using System.Collections.Generic;

namespace Keysight.SA.Data {
    public abstract class SAListParameter : IParameter {
        private bool _enabled = true;

        protected SAListParameter(string name) {
            Name = name;
            Key = name;
            DisplayName = name;
        }

        public string Name { get; private set; }
        public string Key { get; set; }
        public string DisplayName { get; set; }
        public string DisabledErrorMessage { get; set; }
        public string FormatString { get; set; }
        public Agilent.SA.Serialize.SaveRecallTypeValue SaveRecallType { get; set; }
        public Agilent.SA.InstInterfaces.IParameterArray ParameterArray { get; set; }

        public event EventHandler DataTouched;
        public event EventHandler BeforeValueChanged;
        public event EventHandler AfterValueChanged;
        public event EventHandler FormattedValueChanged { add { } remove { } }
        public event EventHandler EnabledChanged;

        /// <summary>The list as its base type.</summary>
        public Keysight.Ccl.Api.UI.ListValue Value { get { return List; } }

        protected abstract Keysight.Ccl.Api.UI.ListValue List { get; }
        protected abstract void SetList(object value);

        object IDataObject.Value {
            get { return List; }
            set {
                DataTouched?.Invoke(this, EventArgs.Empty);
                BeforeValueChanged?.Invoke(this, EventArgs.Empty);
                SetList(value);
                AfterValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public int Length { get { return List.Length; } }

        public bool Enabled {
            get { return _enabled; }
            set {
                if (_enabled == value) return;
                _enabled = value;
                EnabledChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public string FormattedValue { get { return List.Length + " points"; } }

        public override string ToString() { return FormattedValue; }
    }

    public class SAListParameter<T> : SAListParameter, IListParameter {
        private SAListValue<T> _list = new SAListValue<T>();

        // Read as a list parameter: a copy of the values as rows.
        ParameterList IListParameter.Value {
            get {
                ParameterList rows = new ParameterList(typeof(T));
                for (int i = 0; i < _list.Length; i++) rows.Add(_list[i]);
                return rows;
            }
            set { ((IDataObject)this).Value = value == null ? null : (T[])value.ToArray(typeof(T)); }
        }

        IParameter IListParameter.ElementType { get { return null; } }

        ParameterList IListParameter.DefaultValue { get { return new ParameterList(typeof(T)); } }

        public SAListParameter() : base("") { }

        public SAListParameter(string name) : base(name) { }

        public SAListParameter(string name, IEnumerable<T> values) : base(name) {
            _list = new SAListValue<T>(values);
        }

        public new SAListValue<T> Value {
            get { return _list; }
            set { ((IDataObject)this).Value = value; }
        }

        /// <summary>The list it holds before any result: empty.</summary>
        public SAListValue<T> DefaultValue { get { return new SAListValue<T>(); } }

        protected override Keysight.Ccl.Api.UI.ListValue List { get { return _list; } }

        protected override void SetList(object value) {
            T[] array = value as T[];
            _list = array != null ? new SAListValue<T>(array) : (SAListValue<T>)value ?? new SAListValue<T>();
        }
    }
}
