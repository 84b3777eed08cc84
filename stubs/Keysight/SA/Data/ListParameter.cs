// Stand-in for the host's ListParameter: holds rows of values; raises its change events when the rows are changed through it.
using System;
using System.Collections;

namespace Keysight.SA.Data {
    public class ListParameter : IListParameter {
        private ParameterList _rows;
        private bool _enabled = true;

        public ListParameter(string name, Type itemType, IParameter elementType) {
            Name = name;
            Key = name;
            DisplayName = name;
            ElementType = elementType;
            _rows = new ParameterList(itemType);
            DefaultValue = new ParameterList(itemType);
        }

        public string Name { get; private set; }
        public string Key { get; set; }
        public string DisplayName { get; set; }
        public string DisabledErrorMessage { get; set; }
        public string FormatString { get; set; }
        public Agilent.SA.Serialize.SaveRecallTypeValue SaveRecallType { get; set; }
        public Agilent.SA.InstInterfaces.IParameterArray ParameterArray { get; set; }
        public IParameter ElementType { get; private set; }
        /// <summary>The rows a preset gives, as the measurement sets them.</summary>
        public ParameterList DefaultValue { get; set; }

        public ParameterList Value {
            get { return _rows; }
            set { ((IDataObject)this).Value = value; }
        }

        public event EventHandler DataTouched;
        public event EventHandler BeforeValueChanged;
        public event EventHandler AfterValueChanged;
        public event EventHandler FormattedValueChanged { add { } remove { } }
        public event EventHandler EnabledChanged;

        // Setting replaces all rows.
        object IDataObject.Value {
            get { return _rows; }
            set {
                DataTouched?.Invoke(this, EventArgs.Empty);
                BeforeValueChanged?.Invoke(this, EventArgs.Empty);
                // A value of a list type of its own (a trace with its offsets, ...) is kept as it is.
                if (value != null && value.GetType().IsSubclassOf(typeof(ParameterList))) {
                    _rows = (ParameterList)value;
                } else {
                    if (_rows.GetType() != typeof(ParameterList)) _rows = new ParameterList(_rows.ItemType);
                    _rows.Clear();
                    IEnumerable rows = value as IEnumerable;
                    if (rows != null) foreach (object row in rows) _rows.Add(row);
                }
                AfterValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool Enabled {
            get { return _enabled; }
            set {
                if (_enabled == value) return;
                _enabled = value;
                EnabledChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public string FormattedValue { get { return _rows.Count + " rows"; } }

        public override string ToString() { return FormattedValue; }
    }
}
